/*
 * Downloads a scene bundle, keeps a reference to it, then loads the level of the same name
 * asynchronously and reports completion through IsLoadFinish.
 */
using UnityEngine;
public class LoaderScene : LoaderBase
{
    protected AsyncOperation _async;                      // 场景跳转的异步回调
    private AssetBundle _assetbundle;

    public bool IsLoadFinish;
    public bool IsStartLoad;

    private string m_StrSceneName = string.Empty;
    public LoaderScene()
    {

    }

    private static LoaderScene m_instance = null;
    public static LoaderScene Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new LoaderScene();
            }
            return m_instance;
        }
    }

    public override void LoadAsset(string name)
    {
        LoadTargetAsset(name , "scene");
        // Only the latest name is remembered, and LoadDone opens that scene whichever download
        // finished.
        m_StrSceneName = name;
        IsLoadFinish = false;
    }

    public override void LoadDone(AssetTask task)
    {
        base.LoadDone(task);

        if (task != null && task.m_www != null)
        {
            _assetbundle = task.m_www.assetBundle;
            _async = Application.LoadLevelAsync(m_StrSceneName);
        }
    }

    public override void Update()
    {
        base.Update();
        if (IsLoadFinish == false && null != _async)
        {
            if (_async.isDone)
            {
                IsLoadFinish = true;
            }
        }

    }


    public override void Clear()
    {
        // Unloads the scene bundle with its objects and empties both task dictionaries, so
        // LoadTargetAsset will download the same scene again next time.
        base.Clear();
        IsLoadFinish = false;
        _assetbundle = null;
        if( !string.IsNullOrEmpty(m_StrSceneName) )
        {
            UnLoad(m_StrSceneName, true);
            m_StrSceneName = string.Empty;
        }
        m_dicLoadingAsset.Clear();
        m_dicDoneTask.Clear();
    }
}
