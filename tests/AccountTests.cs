// The account, profile, avatar picker, notice and version check over HTTP, against the server
// stand-in started in this process (stopped again after each test).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using usercmd;
using Xunit;
using static TestWorld;

/// <summary>
/// Each test gets a fresh instance, so the constructor starts the local test server before every
/// test and Dispose stops it afterwards; a test that stops the server itself still leaves Dispose
/// to call Stop again.
/// </summary>
public class AccountTests : IDisposable
{
    public AccountTests()
    {
        TestServer.Start();
    }

    public void Dispose()
    {
        TestServer.Stop();
    }

    /// <summary>
    /// Returns the texture name of the UITexture at the given path; tests compare it with an icon
    /// id written as text, such as "301".
    /// </summary>
    static string Icon(string path)
    {
        return GameObject.Find(path).GetComponent<UITexture>().mainTexture.name;
    }

    /// <summary>
    /// Waits through Until for a nonzero LocalDataManager.ID, which the tests treat as the account
    /// having been created or logged in.
    /// </summary>
    static void StartLoggedIn()
    {
        TestWorld.StartGame();
        Until(() => LocalDataManager.ID != 0);
    }

    /// <summary>
    /// Waiting for Label_Round to hold text keeps later assertions from reading the profile's
    /// labels before they are filled.
    /// </summary>
    static void OpenProfile()
    {
        TestWorld.Click("Button_UserInfo");
        Until(() => !string.IsNullOrEmpty(TestWorld.Text("Label_Round")));
    }

    // The log from now on (GameLogTool's handler is replaced).
    static List<string> Logs()
    {
        // Entries read "type text", such as "Warning ..." or "Log OpenURL: ...". Only messages
        // logged after this call are captured, so tests call it before the action whose log they
        // check.
        List<string> logs = new List<string>();
        Application.RegisterLogCallback((text, stack, type) => logs.Add(type + " " + text));
        return logs;
    }

    [Fact]
    public void Start_LogsInTheAccount_FillsTheName_SetsTheFirstIcon_AndLogsInToTheTeamServer()
    {
        StartLoggedIn();
        // The account id is kept in PlayerPrefs under "ID" as decimal text.
        Assert.Equal(LocalDataManager.ID.ToString(), PlayerPrefs.GetString("ID", ""));
        Until(() => GameObject.Find("Input_account").GetComponent<UIInput>().value == LocalDataManager.PlayerName);
        // The random first icon is stored on the server once the account exists, and taken back from it.
        Until(() => LocalDataManager.CarrerId != 0);
        // The server record stores the icon as uint, hence the cast.
        Assert.Equal((uint)LocalDataManager.CarrerId, Http.Find(LocalDataManager.ID).Icon);
        Until(() => NetManager.instanceTeam.isConnectedLoginOK);
        // An account whose id ends another stored id is stored beside it, not over it.
        string id = LocalDataManager.ID.ToString(), account = LocalDataManager.PlayerAccount;
        // Clearing the stored list first leaves only the two entries added below to compare.
        PlayerPrefs.SetString("PlayerAccountList", "");
        // For id 42 the first entry's id is "142", which ends in "42". Both entries must survive
        // in the order they were added, each as "id,account," with an empty last field.
        LocalDataManager.AddAccount("1" + id, "other", "");
        LocalDataManager.AddAccount(id, account, "");
        Assert.Equal(new[] { "1" + id + ",other,", id + "," + account + "," }, LocalDataManager.GetAccountList());
    }

    [Fact]
    public void ChangeServer_LogsInOnTheOtherServerAndKeepsTheChoice()
    {
        StartLoggedIn();
        ulong first = LocalDataManager.ID;
        // Setting the popup value switches the login server at once, as the next assertion checks,
        // while the new account id only arrives later, hence the Until.
        GameObject.Find("Button_SelectServerPopupList").GetComponent<UIPopupList>().value = ServerConfig.Get(2).res;
        Assert.Equal(ServerConfig.Get(2).login, NetworkUpdater.LoginServer);
        Until(() => LocalDataManager.ID != first);
        Assert.Equal("s2", Http.Find(LocalDataManager.ID).Server);
        // The choice is stored as the server number 2 under "Server".
        Assert.Equal(2, PlayerPrefs.GetInt("Server", 0));
    }

    [Fact]
    public void Profile_ShowsTheDetailInfo_TheEmptyMatchList_AndCloses()
    {
        StartLoggedIn();
        Until(() => LocalDataManager.CarrerId != 0);
        OpenProfile();
        // A new account has no kills, so the label shows "0".
        Assert.Equal("0", TestWorld.Text("Label_Kill"));
        Assert.Equal(LocalDataManager.CarrerId.ToString(), Icon("Texture_ProfileImages"));
        // The label is kept as a reference because GameObject.Find only finds active objects, and
        // the personal view is hidden once the match list opens.
        UILabel kill = GameObject.Find("Label_Kill").GetComponent<UILabel>();
        TestWorld.Click("Button_GameRecord");
        Until(() => Singleton<UserInfoModel>.Instance.m_matchList != null);
        Assert.Null(GameObject.Find("GameObj_UserInfoView"));
        // The hidden personal view no longer follows the detail info.
        Singleton<UserInfoModel>.Instance.m_retDetailInfo.KillNum = 5;
        EventDispatcher.Instance.DispatchEvent(new UserDateEvent(UserDateEvent.USER_DETAIL_INFO_CHANGE));
        Assert.Equal("0", kill.text);
        // A new account has no match results, so the list has no rows.
        Assert.Equal(0, GameObject.Find("Grid_RankList").transform.childCount);
        TestWorld.Click("Button_PersonalData");
        Assert.Null(GameObject.Find("GameObj_MatchRankView"));
        Assert.NotNull(GameObject.Find("GameObj_UserInfoView"));
        // Clicking the background closes the whole profile panel.
        TestWorld.Click("BG");
        Assert.Null(GameObject.Find("Pop_UserInfoPanel(Clone)"));
    }

    [Fact]
    public void SetPicture_SendsTheIcon_ClosesThePicker_AndTheIconIsKept()
    {
        StartLoggedIn();
        Until(() => LocalDataManager.CarrerId != 0);
        // Picks whichever of 301 and 401 differs from the current icon, so the change can be seen.
        int icon = LocalDataManager.CarrerId == 301 ? 401 : 301;
        OpenProfile();
        TestWorld.Click("Button_SetPicture");
        Transform tiles = GameObject.Find("Grid_Role").transform;
        // Sends OnClick straight to the tile whose texture name matches the chosen icon, without
        // going through input handling.
        for (int i = 0; i < tiles.childCount; i++)
        {
            if (tiles.GetChild(i).Find("Texture_Ico").GetComponent<UITexture>().mainTexture.name == icon.ToString())
            {
                UICamera.Notify(tiles.GetChild(i).gameObject, "OnClick", null);
            }
        }
        // The picker closes on the click itself. The new icon only shows once the server reply
        // arrives, hence the Until on the next line.
        Assert.Null(GameObject.Find("Pop_SelectRolePanel(Clone)"));
        Until(() => Icon("Texture_ProfileImages") == icon.ToString());
        Assert.Equal((uint)icon, Http.Find(LocalDataManager.ID).Icon);
        // After a restart the icon is read back, so it must equal the chosen one.
        TestWorld.Restart();
        Assert.Equal(icon, LocalDataManager.CarrerId);
    }

    [Fact]
    public void MatchList_IsAskedAgainOnlyAfterAGame()
    {
        StartLoggedIn();
        OpenProfile();
        TestWorld.Click("Button_GameRecord");
        Until(() => Singleton<UserInfoModel>.Instance.m_matchList != null);
        // The result is added on the server after the list was already fetched.
        Http.Find(LocalDataManager.ID).Results.Add(new EndPlayer { Name = "小明", Rank = 2, KillNum = 3 });
        // Reopening the record view without the dirty flag asks for nothing. Twenty frames later
        // the list still has no rows even though the server has one.
        TestWorld.Click("Button_PersonalData");
        TestWorld.Click("Button_GameRecord");
        TestWorld.Frames(20);
        Assert.Equal(0, GameObject.Find("Grid_RankList").transform.childCount);
        // Start Game marks the list dirty.
        Singleton<UserInfoModel>.Instance.m_blMathlstDataIsDirty = true;
        TestWorld.Click("Button_PersonalData");
        TestWorld.Click("Button_GameRecord");
        // Once the list is marked dirty, reopening fetches it again and shows the added result as
        // one row.
        Until(() => GameObject.Find("Grid_RankList").transform.childCount == 1);
        Assert.Equal("小明", TestWorld.Text("Grid_RankList/UI_RecordRankItem(Clone)/Label_name"));
        Assert.Equal("3", TestWorld.Text("Grid_RankList/UI_RecordRankItem(Clone)/Label_kill"));
    }

    [Fact]
    public void Notice_OnALaterStart_ShowsTheFirstNoticeThenTheNewNoticeOnce()
    {
        // The first start shows the notice panel; the following click comes before the restart.
        TestWorld.StartGame();
        Until(() => GameObject.Find("Pop_NoticePanel(Clone)") != null);
        TestWorld.Click("Button_Random");
        // On the later start the first notice comes first, and closing it with Button_Land shows
        // the new notice in the same panel; closing that one removes the panel.
        TestWorld.Restart();
        Until(() => GameObject.Find("Pop_NoticePanel(Clone)") != null);
        Assert.Equal("游戏通知", TestWorld.Text("Pop_NoticePanel(Clone)/NoticeTitle"));
        Assert.StartsWith("欢迎来到游戏！\n", TestWorld.Text("Pop_NoticePanel(Clone)/Label_NoticeContent"));
        TestWorld.Click("Pop_NoticePanel(Clone)/Button_Land");
        Assert.Equal("游戏公告", TestWorld.Text("Pop_NoticePanel(Clone)/NoticeTitle"));
        Assert.StartsWith("欢迎回来！\n", TestWorld.Text("Pop_NoticePanel(Clone)/Label_NoticeContent"));
        TestWorld.Click("Pop_NoticePanel(Clone)/Button_Land");
        Assert.Null(GameObject.Find("Pop_NoticePanel(Clone)"));

        // On a third start only the first notice appears, because the new notice's text has
        // already been read.
        TestWorld.Restart();
        Until(() => GameObject.Find("Pop_NoticePanel(Clone)") != null);
        TestWorld.Click("Pop_NoticePanel(Clone)/Button_Land");
        Assert.Null(GameObject.Find("Pop_NoticePanel(Clone)"));
    }

    // NoticeDataMgr: the first notice (step 1) at every start; the notice (step 2) not in the first
    // game, and later only while its text differs from the one read.
    [Fact]
    public void NoticeSteps_FirstNoticeAlways_NoticeOnlyAfterTheFirstGameAndWhenItsTextChanged()
    {
        TestWorld.StartGame();
        NoticeDataMgr notices = Singleton<NoticeDataMgr>.Instance;
        // Closes any open notice, runs the notice setup again and waits for the panel. Step 1 with
        // the first notice must be current, and the returned step 2 text is "" when that notice is
        // not to be shown.
        Func<string> setUp = () =>
        {
            Singleton<UIManager>.Instance.CloseUI(UIPanelName.Notice);
            notices.NoticeSetUp();
            Until(() => GameObject.Find("Pop_NoticePanel(Clone)") != null);
            Assert.Equal(1, notices.m_curStep);
            Assert.StartsWith("欢迎来到游戏！", notices.FirstNoticText);
            return notices.NoticText;
        };
        // In the first game the step 2 text stays empty.
        Assert.Equal("", setUp());
        LocalDataManager.PlayerName = "小明";
        // With a player name set, the notice is returned. The next call returns "" because that
        // text has now been read, and a stored NoticeMd5 that no longer matches makes it show
        // again.
        Assert.StartsWith("欢迎回来！", setUp());
        Assert.Equal("", setUp());
        PlayerPrefs.SetString("NoticeMd5", "the md5 of an older text");
        Assert.StartsWith("欢迎回来！", setUp());
        // A notice that fails to download keeps the old version, so the next start fetches it again.
        PlayerPrefs.SetString("NoticeVersion", "old");
        LanguageManager.currLanguage = SystemLanguage.English;
        // The language is restored to Chinese in finally, so a failed wait does not leave later
        // tests reading English texts.
        try
        {
            notices.NoticeSetUp();
            // Waits until no WWW request is pending, so the download has finished or failed before
            // the stored version is checked.
            Until(() => !Host.AwaitsWWW);
        }
        finally
        {
            LanguageManager.currLanguage = SystemLanguage.Chinese;
        }
        Assert.Equal("old", PlayerPrefs.GetString("NoticeVersion", ""));
    }

    [Theory]
    [InlineData("0.0.9", false)]
    [InlineData("0.1.0", true)]
    public void NewerVersion_ShowsTheUpdateAlert_OkOpensTheDownloadPage(string version, bool forced)
    {
        // Program.Version is set before the start. Judged against the installed version in the
        // next theory, 0.0.9 gives an optional update and 0.1.0 a forced one.
        Program.Version = version;
        TestWorld.StartGame();
        // The log is captured after the start but before the click whose URL call is checked.
        List<string> logs = Logs();
        Until(() => GameObject.Find("Pop_AlertPanel(Clone)") != null);
        Assert.Equal("版本更新", TestWorld.Text("Pop_AlertPanel(Clone)/NoticeTitle"));
        // Only the optional alert has the Button group with a Confirm button; the forced one
        // offers just Button_Land.
        Assert.Equal(!forced, GameObject.Find("Pop_AlertPanel(Clone)/Button") != null);
        TestWorld.Click(forced ? "Pop_AlertPanel(Clone)/Button_Land" : "Pop_AlertPanel(Clone)/Button/Button_Confirm");
        Assert.Contains("Log OpenURL: " + GameConfig.Get("APPLICATION_DOWNLOAD_URL_ANDROID").Config, logs);
        TestWorld.Frames(2);
        // Two frames later the forced alert is still open, while the optional one has closed.
        Assert.Equal(forced, GameObject.Find("Pop_AlertPanel(Clone)") != null);
    }

    // CheckVersion is true when no update is needed; forced when the server's minor number is higher.
    [Theory]
    [InlineData("0.0.7", true, false)]
    [InlineData("0.0.8", true, false)]
    [InlineData("0.0.9", false, false)]
    [InlineData("0.1.0", false, true)]
    public void CheckVersion_ComparesWithTheInstalledVersion(string server, bool upToDate, bool forced)
    {
        // The cases show an installed version of 0.0.8: 0.0.7 and 0.0.8 need nothing, 0.0.9 needs
        // an optional update, and 0.1.0, a higher minor number, a forced one.
        VersionTool tool = new VersionTool();
        Assert.Equal(upToDate, tool.CheckVersion(server));
        // isForced is private, so it is read by reflection and compared as a boxed bool.
        Assert.Equal(forced, typeof(VersionTool).GetField("isForced", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tool));
    }

    [Fact]
    public void ServerStopped_StartStillReachesTheLoginScreen_AndLogsTheFailures()
    {
        // Stops the server started by the constructor, so every request from this start fails.
        TestServer.Stop();
        TestWorld.StartGame();
        List<string> logs = Logs();
        Assert.NotNull(GameObject.Find("Button_Land"));
        TestWorld.Click("Button_UserInfo");
        // The failed request shows up as a warning. No account id is set and no exception is
        // logged.
        Until(() => logs.Exists(l => l.StartsWith("Warning ")));
        Assert.Equal(0UL, LocalDataManager.ID);
        Assert.DoesNotContain(logs, l => l.StartsWith("Exception "));
    }
}
