/*
 * Runs the login screen. Init binds the random-name, start and user-info buttons, fills the server
 * popup from the server config, and requests a random career icon when no career is stored.
 * Choosing a different server updates NetworkUpdater.LoginServer, saves the choice and requests
 * the account again; while the panel is shown, the reply event fills the account field. Starting
 * the game checks the name for sensitive words, throttles attempts with a 10-second wait, then
 * logs in and shows the loading popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoginPanel : Pop_LoginPanel
{
    /// <summary>
    /// Passed to CheckTimeout before a login. It is set 10 s ahead after each login request and
    /// cleared when the panel closes or the server changes.
    /// </summary>
    private float _fltWaitTime = 0f;

    private UIPopupList _svrPopList;

    private Dictionary<int, ServerConfig> _cfgSvrDict;

    private int _intCurCarrer;

    private UILabel _verLabel;

    public override void Init()
    {
        isFilm = true;
        base.Init();
        _svrPopList = Button_SelectServerPopupList.GetComponent<UIPopupList>();
        _cfgSvrDict = ConfigManager.Instance.GetServerConfigDic();
        _verLabel = _OPLogicBase.GetComponent<UILabel>("VerLabel");
        _verLabel.text = "版本号：" + MainEntry.VERSION;
        UIEventListener.Get(this.Button_Random).onClick = OnRandName;
        UIEventListener.Get(this.Button_Land).onClick = OnStartGame;
        UIEventListener.Get(this.Button_UserInfo).onClick = OnOpenUserInfoPanel;

        SetServerList();
        int carrer = LocalDataManager.CarrerId;

        // Zero means no career is stored yet. One of the five ids is sent as the icon, while
        // _intCurCarrer and the stored id stay unchanged.
        if (carrer == 0)
        {
            int[] carrerArr = new int[] { 101, 201, 301, 401, 501 };
            var index = UnityEngine.Random.Range(0, carrerArr.Length);
            carrer = carrerArr[index];
            Singleton<UserInfoModel>.Instance.ReqSetIcon(carrer);
        }
    }

    private void OnOpenUserInfoPanel(GameObject go)
    {
        Singleton<UIManager>.Instance.ShowUI(UIPanelName.UserInfo);
        Singleton<UIManager>.Instance.CloseUI(UIPanelName.SelectCarrer);
    }

    /// <summary>
    /// Ignores a repeat of the current career; otherwise it remembers the new one and persists it
    /// through LocalDataManager.
    /// </summary>
    private void SetCarrerIcon(int carrer)
    {
        if (this._intCurCarrer == carrer)
            return;

        this._intCurCarrer = carrer;
        LocalDataManager.CarrerId = this._intCurCarrer;
    }

    void OnSvrIDAndAccountBack(BaseEvent evt)
    {        
        if (!string.IsNullOrEmpty(LocalDataManager.PlayerName))
        {
            Input_account.value = LocalDataManager.PlayerName;
        }
    }

    private void AddEvent()
    {
        EventDispatcher.Instance.AddEventListener(LoginEvent.SVR_IDANDACCOUNT_BACK, OnSvrIDAndAccountBack);
    }

    private void RemoveEvent()
    {
        EventDispatcher.Instance.RemoveEventListener(LoginEvent.SVR_IDANDACCOUNT_BACK, OnSvrIDAndAccountBack);
    }

    public override void ShowUI(string uiName)
    {
        base.ShowUI(uiName);

        // The account-reply listener lives only while the panel is shown; CloseUI removes it.
        this.AddEvent();
    }

    public override void CloseUI()
    {
        base.CloseUI();
        _fltWaitTime = 0f;
        this.RemoveEvent();
    }

    

    private void OnStartGame(GameObject go)
    {
        bool check = unsafeconfig.CheckTextSafe(Input_account.value);
        if (!check)
        {
            Singleton<PopMessageItemMgr>.Instance.ShowMsg("亲，请不要在昵称中输入敏感词汇哦！");
            return;
        }

        // Returns without logging in while the previous attempt's wait is still running.
        if (!Singleton<SceneInterface>.Instance.CheckTimeout(_fltWaitTime))
            return;
        NetworkUpdater.instance.login(Input_account.value);
        // Uses real time, which keeps counting while the time scale is zero.
        _fltWaitTime = Time.realtimeSinceStartup + 10;
        Singleton<UserInfoModel>.Instance.m_blMathlstDataIsDirty = true;
        Singleton<LoadingMgr>.Instance.ShowLoading();
    }

    private void OnRandName(GameObject go)
    {
        Input_account.value = GetName();
        LocalDataManager.PlayerName = Input_account.value;
    }


    /// <summary>
    /// Picks a random entry from NameConfig and builds a display name from it.
    /// </summary>
    public static string GetName()
    {
        var nameDic = NameConfig.Get();
        var keyLst = new List<string>(nameDic.Keys);
        string randomKey = keyLst[UnityEngine.Random.Range(0, keyLst.Count)];
        return GetConfigName(nameDic[randomKey]);
    }

    /// <summary>
    /// Picks one '|'-separated key from each of NameKey1 and NameKey2, localises both, and joins
    /// them unless the combined length exceeds 14, in which case only the first part is returned.
    /// For example, parts of length 8 and 7 total 15, so only the first part is used. A null config
    /// yields "Pop" followed by a number from 0 to 999.
    /// </summary>
    private static string GetConfigName(NameConfig nameConfig)
    {
        if (nameConfig == null)
        {
            return "Pop"+UnityEngine.Random.Range(0, 1000);
        }
        string[] nameArray1 = nameConfig.NameKey1.Split('|');
        string[] nameArray2 = nameConfig.NameKey2.Split('|');

        string name1 = LanguageManager.GetLanguage(nameArray1[UnityEngine.Random.Range(0, nameArray1.Length)]);
        string name2 = LanguageManager.GetLanguage(nameArray2[UnityEngine.Random.Range(0, nameArray2.Length)]);

        if (name1.Length + name2.Length > 14)
        {
            return name1;
        }
        else
        {
            return name1 + name2;
        }
    }

    /// <summary>
    /// Adds every configured server with its config key as item data, selects the stored server or
    /// else the first key, and then sets the login address from the selected item's key.
    /// </summary>
    void SetServerList()
    {
        _svrPopList.Clear();
        var values = ConfigManager.Instance.GetServerConfigDic().Values;
        foreach (var item in values)
        {
            _svrPopList.AddItem(item.res, item.Key);
        }
           
        if (_cfgSvrDict.ContainsKey(LocalDataManager.Server))
        {
            _svrPopList.value = _cfgSvrDict[LocalDataManager.Server].res;
        }
        else
        {
            List<int> keyLst = new List<int>(ConfigManager.Instance.GetServerConfigDic().Keys);
            _svrPopList.value = _cfgSvrDict[keyLst[0]].res;
        }

        NetworkUpdater.LoginServer = _cfgSvrDict[(int)_svrPopList.data].login;
        this._svrPopList.onChange.Add(new EventDelegate(ChangeServer));
    }

    /// <summary>
    /// Only an actual change of server clears the start wait, stores the new id and requests the id
    /// and account again; reselecting the same server just refreshes LoginServer.
    /// </summary>
    private void ChangeServer()
    {
        

        if(_cfgSvrDict!=null && _svrPopList.data!=null)
        {
            NetworkUpdater.LoginServer = _cfgSvrDict[(int)_svrPopList.data].login;
        }
        if (_svrPopList.data != null)
        {
            if (!LocalDataManager.Server.Equals((int)_svrPopList.data))
            {
                _fltWaitTime = 0;
                LocalDataManager.Server = (int)_svrPopList.data;
                NetworkUpdater.instance.HttpReqLogo(Singleton <PlayerHandle>.Instance.OnRecordIDAndAccount, null);
            }
        }
    }
}
