/*
 * Loads interface panels, each in a bundle named after it. Every request receives a new instance
 * of the panel prefab: at once when the bundle is already downloaded, or from LoadDone when it
 * arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class LoaderUI : LoaderBase
{
    // uiName
    private Dictionary<string, Action<GameObject>> _loadedUIDic;
    public LoaderUI()
    {
        _loadedUIDic = new Dictionary<string, Action<GameObject>>();
    }

    private static LoaderUI m_instance = null;
    public static LoaderUI Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new LoaderUI();
            }
            return m_instance;
        }
    }

    public void AddTask(string uiName, Action<GameObject> call)
    {
        if (m_dicDoneTask.ContainsKey(uiName))
        {
            OnLoadCall(uiName, m_dicDoneTask[uiName].m_www.assetBundle, call);
        }
        else if (!_loadedUIDic.ContainsKey(uiName))
        {
            LoadAsset(uiName);
            _loadedUIDic.Add(uiName, call);
        }
        else
        {
            _loadedUIDic[uiName] += call;
        }

    }

    public override void LoadAsset(string name)
    {
        LoadTargetAsset(name, "ui");
    }

    public override void LoadDone(AssetTask task)
    {
        Debug.Log("UI加载完成了................");
        base.LoadDone(task);
        if (this._loadedUIDic.ContainsKey(task.m_strName) && this._loadedUIDic[task.m_strName] != null)
        {
            foreach (Action<GameObject> call in this._loadedUIDic[task.m_strName].GetInvocationList())
                OnLoadCall(task.m_strName, task.m_www.assetBundle, call);
            this._loadedUIDic.Remove(task.m_strName);
        }
    }

    private void OnLoadCall(string name, AssetBundle bundle, Action<GameObject> call)//mainpanel, AssetBundle
    {
        // An empty name, missing bundle or null callback does nothing; otherwise the asset named
        // like the bundle is instantiated, so each caller owns its copy.
        if (string.IsNullOrEmpty(name) || bundle == null || call == null)
        {
            return;
        }
        GameObject obj = bundle.LoadAsset(name) as GameObject;
        obj = GameObject.Instantiate(obj) as GameObject;
        call(obj);
    }

    public override void Clear()
    {
        base.Clear();
        if (_loadedUIDic != null)
        {
            _loadedUIDic.Clear();
        }
        if (m_dicDoneTask != null && m_dicDoneTask.Count != 0)
        {
            // Keys are copied first because UnLoad removes entries from m_dicDoneTask during the
            // loop.
            List<string> keys = new List<string>(m_dicDoneTask.Keys);
            foreach (string key in keys)
            {
                UnLoad(key, true);
            }

        }
        m_dicLoadingAsset.Clear();
        m_dicDoneTask.Clear();

    }
}
