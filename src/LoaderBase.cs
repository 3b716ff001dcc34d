/*
 * Base of the per-kind asset loaders. A caller queues a callback by asset name, and a subclass's
 * LoadAsset turns the name into a path and starts a WWW download through LoadTargetAsset. Update,
 * called every frame, polls the downloads and moves each finished task into m_dicDoneTask. It then
 * hands the task to the subclass's LoadDone, which unpacks the bundle and may end in DoCall to run
 * the waiting callbacks. A name is downloaded at most once while it sits in either dictionary;
 * UnLoad and Clear are how a subclass frees it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
/// <summary>
/// LoaderBase
/// 加载器的基类，实现Load unLoad的功能
/// </summary>
public class LoaderBase {

    //需要回调
    public Dictionary<string, List<Action<GameObject>>> m_CallBackDic = new Dictionary<string, List<Action<GameObject>>>();
    //记录加载的数量
    public Dictionary<string, AssetTask> m_dicLoadingAsset = new Dictionary<string, AssetTask>();
    /// <summary>
    /// Entries in m_dicLoadingAsset are removed only by UnLoad with unloadAll true, so a finished name sits
    /// in both dictionaries.
    /// </summary>
    public Dictionary<string, AssetTask> m_dicDoneTask = new Dictionary<string, AssetTask>();

    public virtual void LoadAsset(string name) { }
    /// <summary>
    /// LoadTargetAssetWithCallBack
    /// 加载单个文件 需要提供文件路径和完成回调
    /// </summary>
    public void LoadTargetAssetWithCallBack(string name, Action<GameObject> call)
    {
        if (!m_CallBackDic.ContainsKey(name))
        {
            List<Action<GameObject>> lis = new List<Action<GameObject>>();
            lis.Add(call);
            m_CallBackDic.Add(name, lis);
        }
        else
        {
            m_CallBackDic[name].Add(call);
        }
        // The callback is queued before LoadAsset runs, because a subclass may call DoCall at once
        // when the asset is already at hand; several callers of one name share one download.
        LoadAsset(name);
    }
    /// <summary>
    /// 移除所有回调
    /// </summary>
    public void RemoveAllCall()
    {
        if (m_CallBackDic.Count != 0)
        {
            m_CallBackDic.Clear();
        }
    }
    /// <summary>
    /// 移除某个回调
    /// </summary>
    /// <param name="name"></param>
    /// <param name="call"></param>
    public void RemoveCall(string name, Action<GameObject> call)
    {

        if (m_CallBackDic.ContainsKey(name) && m_CallBackDic[name].Count != 0 && m_CallBackDic[name].Contains(call))
        {

            m_CallBackDic[name].Remove(call);
        }
    }
    /// <summary>
    /// 执行回调事件
    /// </summary>
    /// <param name="name">资源名</param>
    /// <param name="obj">对象</param>
    public virtual void DoCall(string name, GameObject obj)
    {
        if (m_CallBackDic.ContainsKey(name) && m_CallBackDic[name].Count != 0)
        {
            foreach (Action<GameObject> act in m_CallBackDic[name])
            {
                act(obj);
            }
            // Emptied after running, so each callback fires once and a later request must register
            // again.
            m_CallBackDic[name].Clear();

        }
    }

    protected void LoadTargetAsset(string name, object strResType)
    {
        if (m_dicDoneTask.ContainsKey(name))
            return;

        if (m_dicLoadingAsset.ContainsKey(name))
            return;

        string assetPath = ResUrl.GetResPath(name, strResType);
        AssetTask assetTask = new AssetTask();
        assetTask.m_strPath = assetPath;
        assetTask.m_strName = name;
        assetTask.m_strType = strResType;
        assetTask.m_www = new WWW(assetPath);
        m_dicLoadingAsset.Add(name, assetTask);
    }
	

	/// <summary>
	/// 加载完成回调
	/// </summary>
	/// <param name="task"></param>
	public virtual void LoadDone( AssetTask task )
	{
	}
	public virtual void Update()
	{
		foreach( AssetTask task in m_dicLoadingAsset.Values )
		{
			// m_bFinished keeps a task from being reported twice, since finished tasks stay in
			// m_dicLoadingAsset.
			if( task.m_www != null && task.m_www.isDone && !task.m_bFinished )
			{
				m_dicDoneTask.Add(task.m_strName, task);
				LoadDone( task );
                task.m_bFinished = true;
			}
		}
	}

	/// <summary>
	/// With unloadAll true, the bundle and its loaded objects go and the name leaves both dictionaries, so
	/// it can be downloaded again. With false, only the bundle is released and the entry stays, so the
	/// name is never downloaded again.
	/// </summary>
	public virtual void UnLoad(string str, bool unloadAll)
	{
		if(m_dicDoneTask.ContainsKey(str) )
		{
			if(unloadAll)
			{
				m_dicDoneTask[str].m_www.assetBundle.Unload(unloadAll);
				m_dicDoneTask[str] = null;
				m_dicDoneTask.Remove(str);
				m_dicLoadingAsset.Remove(str);
			}
			else
				m_dicDoneTask[str].m_www.assetBundle.Unload(unloadAll);
		}
	}
	
	public virtual void Clear()
	{}

    public bool IsFinished
    {
        get
        {
            int taskCount = m_dicLoadingAsset.Count;
            int doneCount = m_dicDoneTask.Count;

            // True when every started download has finished, and also when none was ever started.
            return taskCount == doneCount;
        }
    }
}
