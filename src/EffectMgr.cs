/*
 * Creates and tracks visual effects. At setup it registers two XML loads: one maps keys to prefabs
 * loaded from Resources, and the other maps character names to action-triggered effect lists. Most
 * effect requests go through EffectDelegate, which waits out the template's EffectTag.m_PreTime
 * before CreateEffect clones the prefab from LoaderEffect's base map. CreateEffect places the
 * clone at a world position or attaches it under named dummy transforms found by recursive search.
 * EffectMgr.Update must be called regularly to tick delegates and drop dead ones, and camera-shake
 * and vision-blur templates are diverted to their own creation paths before normal placement.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml;

/// <summary>
/// Defers one effect creation: the constructor records the name, host object and target position,
/// Update counts down the delay, and Destroy performs the actual creation through EffectMgr.
/// </summary>
public class EffectDelegate
{
    public List<GameObject> m_bindList ;
    string m_strName = string.Empty;
    GameObject m_obj;
    Vector3 m_tarPos;
    public bool m_bDead = false ;
    float m_lifeTime;
    public EffectDelegate(string strName, GameObject obj, Vector3 tarPos)
    {
        // If the name is not in the base map, every field keeps its default, so with a lifetime of
        // 0 the first Update triggers Destroy at once.
        if (LoaderEffect.Instance.m_baseGfxMap.ContainsKey(strName))
        {
          
            GameObject baseObj = LoaderEffect.Instance.m_baseGfxMap[strName];
            EffectTag tag = baseObj.GetComponent<EffectTag>();
            // A template without EffectTag marks the delegate dead immediately, so
            // EffectMgr.Update drops it without ever creating anything.
            if (tag == null)
            {
                m_bDead = true;
                return;
            }
            m_lifeTime = tag.m_PreTime;

            m_strName   = strName;
            m_obj       = obj;
            m_tarPos    = tarPos  ;
         
        }
    }

    public void Update()
    {
        // The delay drains at twice real time, so an m_PreTime of 1.0 fires after about 0.5
        // seconds.
        m_lifeTime -= 2.0f * Time.deltaTime;
        if (m_lifeTime < 0)
        {
            // Destroy creates the effect rather than removing anything. The delegate is then
            // marked dead so that EffectMgr.Update removes it on its next pass.
            Destroy( );
            m_bDead = true;
        }

	}

    public void Destroy()
    {
        // When a caller has supplied m_bindList, the created object, which can be null, is
        // appended to it.
        GameObject effectObj = EffectMgr.Instance().CreateEffect(m_strName, m_obj, m_tarPos);
        if(m_bindList !=null)
            m_bindList.Add(effectObj);
    }
}

/// <summary>
/// One entry from EffectConfig: the action name that triggers it and the comma-split effect names
/// to spawn.
/// </summary>
public class EffectXMLInfo
{
    public String Root;
    public String Action;
    public String[] EffectList;
}

/// <summary>
/// One entry from ResourcesEffects. The path and key joined together form the Resources load path,
/// and the key alone is the lookup name.
/// </summary>
public class EffectInfo
{
    public int id;
    public string path;
    public string key;
}

public class EffectMgr
{
    /// <summary>
    /// Instance() creates the single shared object on its first call, and the constructor runs
    /// Init, which queues the XML loads.
    /// </summary>
    private static EffectMgr m_sInstance = null;
    public GameObject m_objShadow;
    /// <summary>
    /// Filled by GeteffectXMLInfoDic and null until the EffectConfig callback has run, so
    /// ShowanimEffect needs that load to have finished first.
    /// </summary>
    public Dictionary<string, List<EffectXMLInfo>> effectXMLInfoDic;
    private List<EffectInfo> EffectList;
    /// <summary>
    /// Maps effect keys to prefabs loaded from Resources. GetEffectDicFromXML fills it, and
    /// CreateEffectFromResources and GetCreateEffectFromRes read it.
    /// </summary>
    public Dictionary<string, GameObject> ResourceEffectDic = new Dictionary<string, GameObject>();
    /// <summary>
    /// Pending delayed effects, ticked by Update and created by CreateEffectDelegate and
    /// ShowanimEffect.
    /// </summary>
    public List<EffectDelegate> m_EffectDelegateList = new List<EffectDelegate>();
    /// <summary>
    /// Keyed by character name and action joined with a hyphen, the same way OnPlayActionGfx builds
    /// its lookup key.
    /// </summary>
    public Dictionary<System.String, GfxBindData> m_GfxBindDataMap = new Dictionary<System.String, GfxBindData>();

    public EffectMgr()
    {
        Init();
    }

    public static EffectMgr Instance()
    {
        if (m_sInstance == null)
        {
            m_sInstance = new EffectMgr();
        }
        return m_sInstance;
    }

    public void Init()
    {
        // The two loads are only queued here. Their callbacks fill ResourceEffectDic and
        // effectXMLInfoDic later, whenever XmlMgr invokes them.
        XmlMgr.Instance.AddTask("ResourcesEffects", GetEffectDicFromXML, XMLType.OTHER);
        XmlMgr.Instance.AddTask("EffectConfig", GeteffectXMLInfoDic, XMLType.OTHER);
    
        // The as cast yields null if the asset is missing or is not a GameObject.
        m_objShadow = Resources.Load("hero_shadow") as GameObject  ;

      
    }


    private void GeteffectXMLInfoDic(XMLData xmlData)
    {
        if (xmlData == null || xmlData.xmlDoc == null)
            return;

        var xmlNode = xmlData.xmlDoc.SelectSingleNode("EffectConfig");
        // Each call replaces the whole dictionary rather than merging into it.
        effectXMLInfoDic = new Dictionary<string, List<EffectXMLInfo>>();
        if (xmlNode != null)
        {
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            if (xmlNodeList != null && xmlNodeList.Count > 0)
            {
                // Each child of the root is one character: its element name becomes the key and
                // its own children become EffectXMLInfo entries. A repeated character name makes
                // Dictionary.Add throw.
                foreach (XmlElement charNode in xmlNodeList)
                {
                    effectXMLInfoDic.Add(charNode.Name, new List<EffectXMLInfo>());
                    foreach (XmlElement childNode in charNode.ChildNodes)
                    {
                        effectXMLInfoDic[charNode.Name].Add(GetEffectXMLInfo(childNode));
                    }
                }
            }
        }
    }

    private EffectXMLInfo GetEffectXMLInfo(XmlElement el)
    {
        // Split breaks on commas, so an attribute of "a,b" yields two effect names, and any spaces
        // stay part of the names.
        return new EffectXMLInfo()
        {
            Root = el.GetAttribute("Root"),
            Action = el.GetAttribute("Action"),
            EffectList = el.GetAttribute("EffectList").Split(',')
        };
    }

    private void GetEffectDicFromXML(XMLData xmlData)
    {
        if (xmlData == null || xmlData.xmlDoc == null)
            return;

        var xmlNode = xmlData.xmlDoc.SelectSingleNode("Effect");
        // Keys must be unique across loads, because Add throws on any key already present in
        // ResourceEffectDic.
        EffectList = new List<EffectInfo>();
        if (xmlNode != null)
        {
            EffectInfo effectInfo = null;

            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            if (xmlNodeList != null && xmlNodeList.Count > 0)
            {
                foreach (XmlElement effectNode in xmlNodeList)
                {
                    effectInfo = GetServerInfo(effectNode);
                    EffectList.Add(effectInfo);
                }
            }
        }

        //添加到字典
        GameObject tempGameObj;
        
        foreach (var effectInfo in EffectList)
        {
            // The load path is path and key concatenated with no separator, so path must end with
            // its own slash: path "effect/" with key "hit" loads "effect/hit". A missing prefab
            // stores null under its key.
            tempGameObj = Resources.Load(effectInfo.path + effectInfo.key) as GameObject;
            ResourceEffectDic.Add(effectInfo.key, tempGameObj);
        }
    }

    private EffectInfo GetServerInfo(XmlElement el)
    {
        // int.Parse throws if the id attribute is missing or is not a number.
        return new EffectInfo()
        {
            id = int.Parse(el.GetAttribute("id")),
            path = el.GetAttribute("path"),
            key = el.GetAttribute("key"),
        };
    }

    // 在角色身上挂特效
    public void CreateEffectDelegate(String effName, GameObject obj, Vector3 tarPos)
    {
        // Only names already in LoaderEffect's base map get a delegate, and all other names are
        // dropped silently.
        if (LoaderEffect.Instance.m_baseGfxMap.ContainsKey(effName))
        {
            EffectDelegate delegatemy = new EffectDelegate(effName, obj, tarPos);
            m_EffectDelegateList.Add(delegatemy);
        }

    }

    public void CreateBeHITEffectByAttackRange(Fighter HITfighter, Fighter BeHITfighter,Vector3 Effectvector)
    {
        // Indexing requires the "blood" key to exist; the null check only handles a null stored
        // under that key.
        GameObject tempObj = LoaderEffect.Instance.m_baseGfxMap["blood"];
        if (tempObj == null)
            return;

        GameObject effectObj = (GameObject)GameObject.Instantiate(tempObj);
        effectObj.transform.position = Effectvector;

        // The effect faces a point offset from the target's position by Effectvector, the same
        // vector that was used as its world position.
        var lookatPos=BeHITfighter.Transform.position + Effectvector * 1;
        effectObj.transform.LookAt(lookatPos);
    }

    public GameObject CreateEffectFromResources(Fighter fighter, string effectName, string DummyName, Vector3 pos, SearchDummyWay dummyWay = SearchDummyWay.NoCreate_NoFind_From_Active)
    {
        GameObject tempObj = null;

        // An unknown name logs an error and returns null, while a known name holding a null prefab
        // returns null without logging.
        if (ResourceEffectDic.ContainsKey(effectName))
        {
            tempObj = ResourceEffectDic[effectName];
        }
        else
        {
            Debug.LogError("没有特效，名称为" + effectName);
        }
        if (tempObj == null)
            return null;


      
        tempObj = (GameObject)GameObject.Instantiate(tempObj);

        Transform parentTransform = null;
        
        if (parentTransform != null)
        {
            tempObj.transform.parent = parentTransform;
            tempObj.transform.localPosition = Vector3.zero;
            tempObj.transform.localRotation = Quaternion.identity;
        }
        else
        {
            // For an object with no parent, local rotation equals world rotation, so the clone
            // sits at pos with identity rotation.
            tempObj.transform.position = pos;
            tempObj.transform.localRotation = Quaternion.identity;
        }
        return tempObj;
    }

    public GameObject GetCreateEffectFromRes(string effectName)
    {
        // Returns a fresh clone on each call, or null for an unknown key.
        if (ResourceEffectDic.ContainsKey(effectName))
        {
            GameObject tempObj = ResourceEffectDic[effectName];
            return (GameObject)GameObject.Instantiate(tempObj);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Returns null when the name is unknown, when the template is diverted to camera shake or
    /// vision blur, or when it lacks EffectTag; otherwise it returns the placed clone.
    /// </summary>
    public GameObject   CreateEffect( string strName , GameObject obj , Vector3 tarPos )
    {
        GameObject baseObj = null;
        if (LoaderEffect.Instance.m_baseGfxMap.ContainsKey(strName))
        {
            GameObject gfxBaseObj = LoaderEffect.Instance.m_baseGfxMap[strName];
            EffectTag tag = gfxBaseObj.GetComponent<EffectTag>();
            // If either check spawns its special object, no regular clone is made and null is
            // returned.
            if (CheckCreateCameraShake(strName, obj, tarPos))
                return baseObj;

            if (CheckCreateVisionBlur(strName, obj, tarPos))
                return baseObj;

            if (tag == null)
                return baseObj;

            // A nonzero x in tarPos, or no host object, means world placement at tarPos; otherwise
            // the effect attaches to the host. A target such as (0, 0, 5) with a host therefore
            // attaches instead of using the position.
            if (tarPos.x != 0 || obj == null)
            {
                baseObj = (GameObject)GameObject.Instantiate(LoaderEffect.Instance.m_baseGfxMap[strName]);
                baseObj.transform.position = tarPos;
            }
            else
            {
                bool hasDummy = false;
                // One clone is made per non-empty dummy name. With two named dummies, two clones
                // are attached and baseObj returns the last one.
                for (int i = 0; i < tag.m_DummyArray.Length; i++)
                {
                    if (tag.m_DummyArray[i].Length > 0)
                    {
                        hasDummy = true;

                        baseObj = (GameObject)GameObject.Instantiate(LoaderEffect.Instance.m_baseGfxMap[strName]);

                        // If AttachPart finds no matching dummy, the clone stays unparented at the
                        // template's own position.
                        AttachPart(tag.m_DummyArray[i], baseObj, obj.transform);
                    }
                }

                if (!hasDummy)
                {
                    // With no dummy names, the clone becomes a direct child of the host with zero
                    // local position, identity rotation and unit scale.
                    baseObj = (GameObject)GameObject.Instantiate(LoaderEffect.Instance.m_baseGfxMap[strName]);
                    baseObj.transform.parent = obj.transform;
                    baseObj.transform.localPosition = Vector3.zero;
                    baseObj.transform.localRotation = Quaternion.identity;
                    baseObj.transform.localScale = new Vector3(1, 1, 1);
                }
            }
        }
        return baseObj;
    }

	//当角色播放动画的时候 创建特效
	public void ShowanimEffect(string charactername,string anim,Fighter fighter)
	{
		// Every entry whose Action equals anim spawns one delayed delegate per listed effect name,
		// so an action listed twice doubles its effects.
		if( ! effectXMLInfoDic.ContainsKey(charactername)){return;}

		List<EffectXMLInfo> list = effectXMLInfoDic[charactername];
		if(list == null)
			return;

		for(int i = 0; i < list.Count; i++)
		{
		    if(list[i].Action == anim)
		    {
		        var effectList = list[i].EffectList;
		        foreach( var effectName in effectList)
		        {
					// Vector3.zero makes CreateEffect attach the effect to the fighter rather than
					// use a world position.
					EffectDelegate delegatemy = new EffectDelegate(effectName, fighter.Transform.gameObject, Vector3.zero);
					m_EffectDelegateList.Add(delegatemy);
		        }
		    }
		}
	}

    /// <summary>
    /// Clones the template to test for CameraShake. If the component is present, the clone is kept,
    /// pointed at the main camera and reported as handled; otherwise the clone is destroyed. A
    /// missing host or a missing EffectTag never counts as a shake.
    /// </summary>
    bool CheckCreateCameraShake(string strName, GameObject obj, Vector3 tarPos)
    {
        if (obj == null)
            return false;
        GameObject gfxBaseObj = LoaderEffect.Instance.m_baseGfxMap[strName];
        EffectTag tag = gfxBaseObj.GetComponent<EffectTag>();
        if (tag == null)
        {
            return false;
        }

        GameObject baseObj = (GameObject)GameObject.Instantiate(LoaderEffect.Instance.m_baseGfxMap[strName]);
        if (baseObj != null)
        {
            CameraShake shake = baseObj.GetComponent<CameraShake>();
            if (shake != null)
            {
                shake.m_kCamera = Camera.main;
                return true;
            }
        }
        GameObject.Destroy(baseObj);
        return false;
    }

    /// <summary>
    /// Unlike the shake check, this inspects the template itself before cloning, so only blur
    /// templates get instantiated. The clone's VisionBlur then follows the host through
    /// m_baseTrans.
    /// </summary>
    bool CheckCreateVisionBlur(string strName, GameObject obj, Vector3 tarPos)
    {

        if (obj == null)
            return false;

        GameObject gfxBaseObj = LoaderEffect.Instance.m_baseGfxMap[strName];
        EffectTag tag = gfxBaseObj.GetComponent<EffectTag>();
        if (tag == null)
            return false;

        if (gfxBaseObj != null)
        {
            VisionBlur vision = gfxBaseObj.GetComponent<VisionBlur>();
            if (vision != null)
            {
                GameObject create = (GameObject)GameObject.Instantiate(LoaderEffect.Instance.m_baseGfxMap[strName]);
                vision = create.GetComponent<VisionBlur>();
                vision.m_baseTrans = obj.transform;
                return true;
            }

        }
        return false;

    }
    // 在角色的某一个部分 查找 
    public Transform GetPart(string dummyName, Transform gameObj)
    {

        // Depth-first search that checks the direct children for dummyName first, then each
        // child's subtree in order, returning the first match or null.
        Transform transform = gameObj.FindChild(dummyName);
        if (transform != null)
        {
            return transform;
        }
        for (int i = 0; i < gameObj.childCount; i++)
        {
            Transform child = gameObj.GetChild(i);
            Transform found = GetPart(dummyName, child);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    // 特效是否正在播放
    public bool IsEffectExist(String strName, GameObject obj)
    {
        // Detects a running effect by looking for an object named after the template plus
        // "(Clone)", the name Unity gives instantiated copies. It searches under each named dummy,
        // or under the whole host when there are no dummy names. The name must exist in the base
        // map and the template must carry EffectTag, or this method throws.
        GameObject gfxBaseObj = LoaderEffect.Instance.m_baseGfxMap[strName];
        EffectTag tag = gfxBaseObj.GetComponent<EffectTag>();
        string cloneName = gfxBaseObj.name + "(Clone)";
        bool hasDummy = false;

        for (int i = 0; i < tag.m_DummyArray.Length; i++)
        {
            if (tag.m_DummyArray[i].Length > 0)
            {
                hasDummy = true;
                Transform trans = GetPart(tag.m_DummyArray[i], obj.transform);
                if (trans != null)
                {
                    if (GetPart(cloneName, trans) != null)
                    {
                        return true;
                    }
                }
            }
        }

        if (!hasDummy)
        {
            Transform trans = GetPart(cloneName, obj.transform);
            if (trans != null)
            {
                return true;
            }
        }
        return false;
    }

    public void DeleteEffect(string strName, GameObject obj)
    {
        if (LoaderEffect.Instance.m_baseGfxMap.ContainsKey(strName))
        {
            GameObject gfxBaseObj = LoaderEffect.Instance.m_baseGfxMap[strName];
            EffectTag tag = gfxBaseObj.GetComponent<EffectTag>();

            // Clones are found by the same naming rule as in IsEffectExist, so a clone that has
            // been renamed is not removed.
            string cloneName = gfxBaseObj.name + "(Clone)";

            bool hasDummy = false;
            for (int i = 0; i < tag.m_DummyArray.Length; i++)
            {
                if (tag.m_DummyArray[i].Length > 0)
                {
                    hasDummy = true;

                    Transform trans = GetPart(tag.m_DummyArray[i], obj.transform);

                    if (trans != null)
                        DetachPart(cloneName, trans);
                }
            }

            if (!hasDummy)
            {
                DetachPart(cloneName, obj.transform);
            }
        }
    }

    

    public void Update()
    {
        // Remove followed by i-- keeps the index on the element that shifted into slot i. A
        // delegate that marks itself dead during one pass is removed on the next pass.
        for (int i = 0; i < m_EffectDelegateList.Count; i++)
        {
            var mydelegate = m_EffectDelegateList[i];
            if (mydelegate.m_bDead)
            {
                m_EffectDelegateList.Remove(mydelegate);
                i--;
            }
            else
            {
                mydelegate.Update();
            }
        }
    }

    public void Destroy()
    {
    }

    /// <summary>
    /// Unlike GetPart, this does not stop at the first match: every branch is searched and each
    /// match reparents attachObj, so the last match visited wins.
    /// </summary>
    public void AttachPart(string dummyName, GameObject attachObj, Transform gameObj)
    {
        Transform transform = gameObj.FindChild(dummyName);
        if (transform != null)
        {
            attachObj.transform.parent = transform;
            
			// Dummy_Knife gets a fixed offset of -0.4 along local z, while every other dummy sits
			// exactly on its anchor.
			if(dummyName == "Dummy_Knife")
				attachObj.transform.localPosition = new Vector3(0,0,-0.4f);
			else
            	attachObj.transform.localPosition = Vector3.zero;

            attachObj.transform.localRotation = Quaternion.identity ;
        }
        else
        {
            for (int i = 0; i < gameObj.childCount; i++)
            {
                Transform child = gameObj.GetChild(i);
                AttachPart(dummyName, attachObj, child);
            }
        }
    }
    /// <summary>
    /// At each level it destroys the first direct child named dummyName, or searches deeper if
    /// there is none. GameObject.Destroy takes effect at the end of the frame, so the object can
    /// still be found until then.
    /// </summary>
    public void DetachPart(string dummyName, Transform gameObj)
    {
        Transform transform = gameObj.FindChild(dummyName);
        if (transform != null)
        {
            GameObject obj = transform.gameObject;
            GameObject.Destroy(obj);
        }
        else
        {
            for (int i = 0; i < gameObj.childCount; i++)
            {
                Transform child = gameObj.GetChild(i);
                DetachPart(dummyName, child);
            }
        }
    }

    public  GameObject OnCreateByBaseGfx(string strName  )
    {
        // Clones LoaderEffect's template directly, with no delay, tag check or placement, and
        // returns null if GetBaseGfx returns null.
        GameObject gfxBaseObj = LoaderEffect.Instance.GetBaseGfx(strName);
        if (gfxBaseObj != null)
        {
            return (GameObject)GameObject.Instantiate(gfxBaseObj);

        }
        return null;
    }
    
    /// <summary>
    /// fighter执行动作后的特效播放-临时处理
    /// </summary>
	public void OnPlayActionGfx(string charName, string strAnim, GameObject obj)
	{
		// The key joins character and animation with a hyphen, so "hero" and "attack" give
		// "hero-attack".
		string key = charName + "-" + strAnim;

		if( m_GfxBindDataMap.ContainsKey(key) )
		{
			Debug.Log("[Gfx:] OnPlayActionGfx named == " + key);

			List<string> lstGfxName = m_GfxBindDataMap[key].m_lstGfxName;
			foreach(var v in lstGfxName )
			{
				// Each listed effect goes through the delayed delegate path with a zero position,
				// so it attaches to obj.
				Instance().CreateEffectDelegate(v, obj, Vector3.zero);
			}
		}
	}
    /// <summary>
    /// 战场界面专用哦
    /// </summary>
    public void OnCreateGfxByPos(String strName , Vector3 pos  )
    {
        if (LoaderEffect.Instance.m_baseGfxMap.ContainsKey(strName))
        {
            // Passing a null host makes CreateEffect skip the shake and blur checks and place the
            // effect at pos in world space.
            Instance().CreateEffectDelegate(strName, null, pos);
           
        }
    }
    /// <summary>
    /// Hero 执行动作后的特效播放-临时处理
    /// </summary>
    public void OnCreateGfxByObj(string strName, GameObject obj)
    {
        if (LoaderEffect.Instance.m_baseGfxMap.ContainsKey(strName))
        {
            Instance().CreateEffectDelegate(strName, obj, Vector3.zero);
           
        }
    }


    public void OnCreateContinueBladeSwooch(GameAvatar avatar)
    {
        // Loads and clones the swoosh prefab on every call and hands it the avatar's fighter. Only
        // when dummy_weapon exists is the swoosh parented there and rotated 90 degrees about x;
        // otherwise it stays where the prefab places it.
        GameObject swoochObj = (GameObject)GameObject.Instantiate(Resources.Load("staticeffect/bladeswooch01"));
       
        Transform part = GetPart("dummy_weapon",avatar.AvatarObj.transform);
        BladeSwoochShort shortblade = swoochObj.GetComponent<BladeSwoochShort>();
        shortblade.m_kFighter = avatar.AvatarFighter;

        if (part != null)
        {
            swoochObj.transform.parent = part;
            swoochObj.transform.localPosition = Vector3.zero;
            swoochObj.transform.localEulerAngles = new Vector3(90.0f, 0.0f, 0.0f);
        }

    }
}
