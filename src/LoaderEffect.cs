/*
 * Downloads effect bundles and keeps their prefabs by name for GetBaseGfx. The bundle named
 * GfxBindDatas is the exception: it carries the action-to-effect binding table, which is copied
 * into EffectMgr's map. Both kinds are read from the bundle's mainAsset, cast to a holder whose
 * content list holds the data.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoaderEffect : LoaderBase
{
    //所有技能特效读取出来之后放到这里面来。
    public Dictionary<string,GameObject> m_baseGfxMap = new Dictionary<string,GameObject>();   

    //特效绑定配置列表。
    public List<GfxBindData> m_lstGfxBindData = new List<GfxBindData>();


    private static LoaderEffect m_instance = null;
    public static LoaderEffect Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new LoaderEffect();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// 获取某个基础GFX特效。
    /// </summary>
    /// <param name="strName">Name of the string.</param>
    /// <returns>The base GFX.</returns>
    public GameObject GetBaseGfx(string strName) {
        // Returns the stored prefab itself, not a copy, so changes to it reach every later caller;
        // a missing name logs an error and gives null.
        if (m_baseGfxMap.ContainsKey(strName))
        {
            return m_baseGfxMap[strName];
        }
        else
        {
            Debug.LogError("[GfxLoader: ] No effect int the baseGfxMap named == "+strName);
            return null;
        }
    }

    // GfxLoader，GetGfxByName的时候，来LoadTargetAsset。
    public override void LoadAsset(string name)
    {
        LoadTargetAsset(name, "effect");
    }

    // 读完之后有回调。
    public override void LoadDone(AssetTask assetTask)
    {
        if (assetTask == null)
        {
            Debug.LogError("Error!!!LoaderEffect::LoadDown::assetTask == null");
            return;
        }
        base.LoadDone(assetTask);
        if (m_dicDoneTask.ContainsKey(assetTask.m_strName) == true)
        {
            return;
        }
        if (assetTask.m_www.assetBundle == null)
        {
            // A failed download leaves no bundle; the URL is logged and nothing is stored.
            Debug.LogError("Error!!!LoaderEffect::LoadDown::assetTask.m_www.assetBundle == null URL: "+assetTask.m_www.url);
            return;
        }
        if (assetTask.m_strName == "GfxBindDatas")
        {
            Debug.LogWarning("Load GfxBindDatas !!");
            GfxBindDataHolder aiDatasInfo = (GfxBindDataHolder)assetTask.m_www.assetBundle.mainAsset;
            m_lstGfxBindData = aiDatasInfo.content;
            _setInitGfxBindMap();
        }
        else
        {
            Debug.LogWarning("Load Effect : "+assetTask.m_strName);
            EffectDataHolder skillInfo = (EffectDataHolder)assetTask.m_www.assetBundle.mainAsset;
            for (int i = 0; i < skillInfo.content.Count; i++)
            {
                GameObject gfx = skillInfo.content[i];
                // m_baseGfxMap.Add throws if two effects share a name, whether in one bundle or
                // across bundles.
                //这里不能UnloadUnusedAssets()
                m_baseGfxMap.Add(gfx.name, gfx);
            }
        }
    }

    //初始化Action => EffectName 之间对应的装备技能特效技能的动作映射.
    private void _setInitGfxBindMap() {
        // Only the first binding per action name is kept; later duplicates, from this list or
        // already in the map, are skipped.
        foreach (GfxBindData d in m_lstGfxBindData)
        {
            if (EffectMgr.Instance().m_GfxBindDataMap.ContainsKey(d.m_strActionName) == false)
            {
                EffectMgr.Instance().m_GfxBindDataMap.Add(d.m_strActionName , d);
            }
        } 
    }
}
