/*
 * Lazily created holder that gathers the loader singletons and drives them. Its Update, run from
 * MainEntry's per-frame Update, polls each loader in a fixed order so their LoadDone work happens
 * there.
 */
using UnityEngine;

public class LoaderMgr
{
    public LoaderCharacter m_loaderCharacter;
    public LoaderUI m_loaderUI;
    public LoaderScene m_loaderScene;
    public LoaderDataTable m_loaderDataTable;
    public LoaderNpc m_loaderNpc;
    public LoaderXml m_loaderXml;
    public LoaderMgr()
    {
        // Init takes the loaders' own singletons, so code that reaches a loader directly shares
        // the same instance.
        Init();
    }
    private static LoaderMgr m_instance = null;
    public static LoaderMgr Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new LoaderMgr();
            }
            return m_instance;
        }
    }

    public void Init()
    {
        m_loaderCharacter = LoaderCharacter.Instance;
        m_loaderDataTable = LoaderDataTable.Instance;
        m_loaderScene = LoaderScene.Instance;
        m_loaderUI = LoaderUI.Instance;
        m_loaderNpc = LoaderNpc.Instance;
        m_loaderXml = LoaderXml.Instance;
    }

    /// <summary>
    /// Base URL of bundled streaming assets: Android reads inside the package through a jar:file
    /// URL, iOS reads from the Raw folder, and other platforms read from StreamingAssets.
    /// </summary>
    public string GetPath()
    {
        if (Application.platform == RuntimePlatform.Android)
        	return "jar:file://" + Application.dataPath + "!/assets/";  
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        	return "file://" + Application.dataPath + "/Raw/";     
        else
        	return "file://" + Application.dataPath + "/StreamingAssets/";
    }

    public void Update()
    {
        if (m_loaderCharacter != null) { m_loaderCharacter.Update(); }
		if (m_loaderDataTable != null) { m_loaderDataTable.Update(); }
        if (m_loaderUI != null) { m_loaderUI.Update(); }
        if (m_loaderScene != null) { m_loaderScene.Update(); }
        if (m_loaderNpc != null) { m_loaderNpc.Update(); }
        if (m_loaderXml != null) { m_loaderXml.Update(); }

    }

   

  
}
