/*
 * Runs the battle stage: Begin starts loading the map and NPC assets, Update polls until every
 * loader and the grid config report ready and then does one-time scene setup, and End tears down
 * the battle managers and the network link. The setup in Update runs once per Begin because the
 * ready check latches m_LoadFinished. Begin must run before Update, since Update calls the
 * SceneManager cached there.
 */
using UnityEngine;

public class BattleStage : GameStage
{
    //加载完成
    public bool m_LoadFinished = false;
    private SceneManager _sceneMgr;

    public BattleStage()
        : base()
    {

    }

    public override void Begin()
    {
        base.Begin();
        m_LoadFinished = false;
        LoaderScene.Instance.LoadAsset(Singleton<BallCmdModel>.Instance.MapID.ToString());
        LoaderNpc.Instance.LoadAsset("npc");
        _sceneMgr = Singleton<SceneManager>.Instance;
    }

    /// <summary>
    /// Returns true on one call only: the first time all four conditions hold it sets
    /// m_LoadFinished, after which the first test fails and it returns false.
    /// </summary>
    bool IsSceneReady
    {
        get
        {
            if (!m_LoadFinished && Singleton<SceneInterface>.Instance.GetSceneOnly != null
				&& LoaderScene.Instance.IsLoadFinish
				&& LoaderNpc.Instance.m_bIsFinishedLoad
				&& Singleton<SceneGridCfgMgr>.Instance.CheckLoadedMapID(Singleton<BallCmdModel>.Instance.MapID))
            {
                m_LoadFinished = true;
                return true;
            }
			return false;
        }
    }

    public override void Update()
    {
        base.Update();
        if (IsSceneReady)
        {
            SetLightLayer();
            Singleton<ResGameObjectPoolMgr>.Instance.InitExplodePool();
            _sceneMgr.LoadSceneGridData(Singleton<BallCmdModel>.Instance.MapID); 
            Singleton<UIManager>.Instance.CloseUI(UIPanelName.Login);
            Singleton<UIManager>.Instance.ShowUI(UIPanelName.BattleUI);
        }

        // Runs every frame, including while assets are still loading.
        _sceneMgr.Update();
    }

    void SetLightLayer()
    {
        GameObject lightObj = GameObject.Find(Const.Real_Light);
        //设置灯光层
        if (lightObj != null)
        {
            Light light = lightObj.GetComponent<Light>();
            // The mask holds only the unit layer bit, so this light affects only objects on that
            // layer.
            light.cullingMask = (1 << Const.Layer_Unit);
        }
    }

    public override void End()
    {
        base.End();
        if (_sceneMgr != null)
        {
            _sceneMgr.Clear();
        }
        _sceneMgr = null;
        LoaderScene.Instance.Clear();
        LoaderNpc.Instance.Clear();
        Singleton<EffectManager>.Instance.Clear();
        SrvMoveMgr.Instance.Clear();
        CollisionCheckMgr.Instance.Clear();
        NetManager.instance.Disconnect(true);
        // Cleared so that a later Begin waits for loading again.
        m_LoadFinished = false;
    }
}
