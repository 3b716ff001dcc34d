/*
 * Start-up component that survives scene loads. Start sets up crash reporting, analytics, a 50 fps
 * cap, the stage machine and configuration, and opens login once parsing finishes. Update drives
 * the loaders and other managers each frame, measures frames per second and quits on a second back
 * press.
 */
using System;
using UnityEngine;
public class MainEntry : MonoBehaviour
{
    private float _timeLeft;
    private float _updateInterval = 1;
    private float _accum;
    private int _frames;
    public static string FPSStr { get; set; }
    public static MainEntry Instance;
    private float lastEsccape;

    public static bool MoveByServer = true;

    void Awake()
    {
        
    }

    public static string VERSION = "0.0.8";

    private void InitBugly()
    {
        BuglyAgent.ConfigDebugMode(false);
        BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID");
        BuglyAgent.EnableExceptionHandler();
    }

    private void InitUMeng()
    {
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "360");
    }

    void Start()
    {
       
        Instance = this;
        // Kept across scene loads so this Update keeps driving the managers after a level change.
        DontDestroyOnLoad(gameObject);
        InitBugly();
        InitUMeng();
        Application.targetFrameRate = 50;
        //初始化状态机
        Singleton<GameStageMachine>.Instance.Init();
        //初始化数据表
        ConfigManager.Instance.CallFinished = StartLogin;
        // CallFinished is set before Parse, so StartLogin still runs if parsing finishes during
        // the call.
        ConfigManager.Instance.Parse();
        EffectManager effectMgr = Singleton<EffectManager>.Instance;
    }

    void OnOperationGC()
    {

    }

    void StartLogin()
    {
        LocalDataManager.Init();
        Singleton<UIManager>.Instance.ShowUI(UIPanelName.Login);

        NetworkUpdater.instance.HttpReqLogo(Singleton<PlayerHandle>.Instance.OnRecordIDAndAccountLogo);
        Singleton<NoticeDataMgr>.Instance.NoticeSetUp();
        StartCoroutine(VersionTool.Instance.H_RequestVersion());
    }

    void Update()
    {
        // Every 50th frame also runs a garbage collection; at the 50 fps cap that is about once a
        // second.
        if (Time.frameCount % 50 == 0)
        {
            GC.Collect();
        }
        LoaderMgr.Instance.Update();
        Singleton<GameStageMachine>.Instance.Update();
        Singleton<ResGameObjectPoolMgr>.Instance.Update();
        AvatarManager.Instance.Update();
        Singleton<EffectManager>.Instance.Update();
        Singleton<FrameMsgProcess>.Instance.Update();
        TimerHeap.Tick();
        CalcuFPS();
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // lastEsccape starts at 0, so a press within the first 2.5 s of play quits at once.
            // Otherwise the first press shows the prompt, and a second press within 2.5 s quits.
            if (Time.time - lastEsccape < 2.5f)
            {
                Debuger.Log("退出游戏...");
                Application.Quit();
            }
            else
            {
                Singleton<PopMessageItemMgr>.Instance.ShowMsg("再按一次退出游戏");
                lastEsccape = Time.time;
            }
        }
    }


    void CalcuFPS()
    {
        _timeLeft -= Time.deltaTime;
        // Averages per-frame rates over each interval: frames of 0.02 s at time scale 1 add 50
        // each, so 50 frames give 2500 / 50 = 50. _timeLeft starts at 0, so the first reading uses
        // a single frame.
        _accum += Time.timeScale / Time.deltaTime;
        ++_frames;
        // Interval ended - update FPS string and start new interval
        if (_timeLeft <= 0.0)
        {
            // display two fractional digits (f2 format)
            float fps = _accum / _frames;
            FPSStr = string.Format("{0:F2}", fps);
            _timeLeft = _updateInterval;
            _accum = 0.0f;
            _frames = 0;
        }    
    }
}
