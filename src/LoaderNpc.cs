/*
 * Loads one NPC bundle and hands out fresh copies of prefabs from it by name, caching each prefab
 * the first time it is found.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class LoaderNpc : LoaderBase
{
    private AssetBundle _assetBundle;
    private Dictionary<string, GameObject> _ObjDic;
    /// <summary>
    /// Set once the first download reports, even on error; after that LoadAsset ignores every
    /// request, and nothing here clears the flag.
    /// </summary>
    public bool m_bIsFinishedLoad;

   

    private string _strAssetName = string.Empty;

    public LoaderNpc()
    {
        this._ObjDic = new Dictionary<string, GameObject>();
        m_bIsFinishedLoad = false;
    }

    private static LoaderNpc m_instance = null;
    public static LoaderNpc Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new LoaderNpc();
            }
            return m_instance;
        }
    }

    public override void LoadAsset(string name)
    {
        if (!m_bIsFinishedLoad)
        {
            LoadTargetAsset(name, "npc");
            _strAssetName = name;
        }
    }

    public override void LoadDone(AssetTask task)
    {
        base.LoadDone(task);
        m_bIsFinishedLoad = true;
        // On a download error the bundle reference stays null, so Get relies on Resources alone.
        if (string.IsNullOrEmpty(task.m_www.error) == false)
        {
            Debuger.LogError("-----------npc-----loadAssetbundle错误-----------------");
            return;
        }
        this._assetBundle = task.m_www.assetBundle;
    }

    /// <summary>
    /// 根据名称获取资源
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public GameObject Get(string name)
    {
        GameObject obj = null;
        // Lookup order is cache, then bundle, then Resources at the AssetPathUtil path; a name
        // found nowhere returns null and is not cached, so the search repeats on the next call.
        if (null == _ObjDic || _ObjDic.Count == 0 || _ObjDic.ContainsKey(name) == false)
        {
            if (null != _assetBundle &&   _assetBundle.Contains(name))
            {
                obj = _assetBundle.LoadAsset(name) as GameObject;
            }

            if (obj == null)
            {
                obj = Resources.Load<GameObject>(AssetPathUtil.GetSceneObjPrefab(name));
            }

            if (obj == null)
                return null;

            _ObjDic.Add(name, obj);
        }
        else
        {
            obj = _ObjDic[name];
        }
        // Each call instantiates a new copy; the cached prefab itself is never handed out.
        return GameObject.Instantiate(obj) as GameObject;
    }
    public override void Clear()
    {

    }
}
