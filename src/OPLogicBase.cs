/*
 * Base for panel logic that finds UI objects below a panel root by name. The search is
 * depth-first, and each hit is cached in a name-keyed dictionary so later lookups skip the tree
 * walk. The root comes from SetPanelRoot or from a search under the active "UI Root". The UILabel,
 * UISprite and UITexture getters all use the same cached lookup and return null when the object or
 * component is missing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对于界面逻辑组件的基类
/// </summary>
public class OPLogicBase
{
    public GameObject m_gameObj = null;

    /// <summary>
    /// Filled only by GetGameObject on a search hit and never emptied, so a name keeps returning
    /// its first match even after SetPanelRoot.
    /// </summary>
    Dictionary<string, GameObject> _objDic = new Dictionary<string, GameObject>();




    public OPLogicBase( ) { }	

    public OPLogicBase(string name)
	{
        // If the panel is not under an active "UI Root" yet, the root stays null and every lookup
        // returns null until SetPanelRoot is called.
        m_gameObj = GetPanelRoot( name );       
	}

    /// <summary>
    /// 设置RootD3D物体，由外部设置
    /// </summary>
    public void SetPanelRoot(GameObject objRoot)
    {
       m_gameObj = objRoot;      
    }


    #region 对GameObject和Component的封装

    private void _OnCheckInit(string name, GameObject obj)
    {
        // The key can already exist when a cached object was destroyed, since Unity objects then
        // compare equal to null; the old entry is kept and an error is logged.
        if (_objDic.ContainsKey(name))
        {
            Debug.LogError( "[OPLogicBase:] : the same uigameobject named == " + name);
            return;
        }
        _objDic.Add(name, obj);
    }


    /// <summary>
    /// 判断是否已经在词典里
    /// </summary>
    public GameObject OnGetGameObjectByDic(string name)
    {
        if (_objDic.ContainsKey(name))
        {
            return _objDic[name];
        }

        return null;       
    }

    public GameObject GetGameObject( string childName )
    {
        GameObject childObj = OnGetGameObjectByDic(childName);
        if (childObj != null)
        {
            return childObj;
        }

        // A cache miss walks the whole tree from m_gameObj, which matches itself if it carries the
        // name; misses are not cached, so a missing name is searched for again on every call.
        childObj = GetGameObject( m_gameObj, childName );
        if (childObj != null )
        {
            _OnCheckInit(childName, childObj);
        }

        return childObj;
    }


    public T GetComponent<T>( string childName )
    {
        GameObject childObj = GetGameObject(childName);
        if (childObj == null)
        {
            return default(T);
        }

        return childObj.GetComponent<T>();
    }





    /// <summary>
    /// 从RootD3D下获取childName的物体
    /// </summary>
    /// <param name="childName"></param>
    /// <returns></returns>
    public static GameObject GetGameObject(GameObject obj, string childName)
    {
        if (obj == null)
        {
            return null;
        }
        else if (obj.name == childName)
        {
            return obj;
        }
        else
        {
            // The walk is pre-order: a node is tested before its children, and children are tested
            // in sibling order, so with duplicate names the first one met wins.
            for (int i = 0; i < obj.transform.childCount; ++i)
            {
                Transform childTran = obj.transform.GetChild(i);
                GameObject findObj = GetGameObject(childTran.gameObject, childName);
                if (findObj != null)
                {
                    return findObj;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 获取界面的RootD3D
    /// </summary>
    public static GameObject GetPanelRoot( string name )
    {
        // GameObject.Find sees only active objects, so an inactive "UI Root" yields null.
        GameObject rootObj = GameObject.Find("UI Root");
        if (rootObj != null)
        {
            GameObject panelObj = GetGameObject(rootObj, name);
            return panelObj;
        }

        return null;
    }




    public UILabel GetUILabel(string name)
    {
        GameObject obj = GetGameObject( name );
        if (obj != null)
        {
            UILabel label = obj.GetComponent<UILabel>();
            if (label != null)
            {
                return label;
            }
        }
        return null;
    }

	public UISprite GetUISprite(string name)
	{
		GameObject obj = GetGameObject(name);
		if (obj != null)
		{
			UISprite sprite = obj.GetComponent<UISprite>();
			if (sprite != null)
			{
				return sprite;
			}
		}
		return null;
	}
    public UITexture GetUITexture(string childname)
    {
        GameObject texObj = GetGameObject(childname);
        if (texObj != null)
        {
            UITexture texture = texObj.GetComponent<UITexture>();
            if (texture != null)
            {
                return texture;
            }
        }
        return null;
    }

    public void OnChangeUITexture(string strIcon, UITexture icon)
    {
    }

    public string GetIconName(usercmd.RetLoveList.LoveUser user)
    {
        // PassIcon wins when it is set; otherwise the numeric Icon is turned into its string.
        if (!string.IsNullOrEmpty(user.PassIcon))
        {
            return user.PassIcon;
        }
        return user.Icon.ToString();
    }
    public string GetPlayerAddr(uint location)
    {
    
        string addr = string.Empty;      
        return addr;
    }    


    #endregion
}
