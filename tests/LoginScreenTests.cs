// The program starts as the player starts it and shows the login screen (no server running).
using System.IO;
using UnityEngine;
using Xunit;

public class LoginScreenTests
{
    /// <summary>
    /// Returns null while the toast label does not exist, so tests can tell "not shown" apart from
    /// empty text.
    /// </summary>
    static string Toast()
    {
        GameObject label = GameObject.Find("Label_SensitiveWords");
        return label == null ? null : label.GetComponent<UILabel>().text;
    }

    [Fact]
    public void Start_LoadsTheTablesAndShowsTheLoginPanel()
    {
        TestWorld.StartGame();
        Assert.NotNull(RoleConfig.Get(101));
        Assert.Equal("版本号：0.0.8", GameObject.Find("VerLabel").GetComponent<UILabel>().text);
        UIPopupList servers = GameObject.Find("Button_SelectServerPopupList").GetComponent<UIPopupList>();
        // The server list and LoginServer both start from ServerConfig row 1.
        Assert.Equal(ServerConfig.Get(1).res, servers.value);
        Assert.Equal(ServerConfig.Get(1).login, NetworkUpdater.LoginServer);
        Assert.False(string.IsNullOrEmpty(LocalDataManager.PlayerName));
    }

    [Fact]
    public void RandomName_FillsTheInputAndIsKeptAfterARestart()
    {
        TestWorld.StartGame();
        UIInput input = GameObject.Find("Input_account").GetComponent<UIInput>();
        input.value = "";
        TestWorld.Click("Button_Random");
        string name = input.value;
        Assert.False(string.IsNullOrEmpty(name));
        // Saving PlayerPrefs, then running Host.Init and LocalDataManager.Init again on the same
        // data path, acts as a restart. The random name must come back from storage.
        PlayerPrefs.Save();
        string data = Application.persistentDataPath;
        Host.Init(TestWorld.Assets, data);
        LocalDataManager.Init();
        Assert.Equal(name, LocalDataManager.PlayerName);
    }

    [Fact]
    public void BannedWord_ShowsTheToastAndDoesNotLogIn()
    {
        TestWorld.StartGame();
        GameObject.Find("Input_account").GetComponent<UIInput>().value = "大笨蛋";
        TestWorld.Click("Button_Land");
        TestWorld.Frames(2);
        Assert.Equal("亲，请不要在昵称中输入敏感词汇哦！", Toast());
        // The banned name stops login before any connection is made.
        Assert.False(NetManager.instance.isConnected);
    }

    /// <summary>
    /// Holding the key for one frame and then releasing it for one frame gives exactly one press
    /// and one release.
    /// </summary>
    static void Press(KeyCode key)
    {
        Host.SetKey(key, true);
        TestWorld.Frames(1);
        Host.SetKey(key, false);
        TestWorld.Frames(1);
    }

    [Fact]
    public void Escape_AsksFirstThenQuitsOnTheSecondPress()
    {
        TestWorld.StartGame();
        TestWorld.Frames(130, 0.02f);
        // The first press falls on a 50th frame, on which MainEntry also collects garbage.
        TestWorld.Frames(49 - Time.frameCount % 50);
        Press(KeyCode.Escape);
        Assert.Equal("再按一次退出游戏", Toast());
        // The first press only shows the toast. Only a second press requests the quit.
        Assert.False(Host.QuitRequested);
        Press(KeyCode.Escape);
        Assert.True(Host.QuitRequested);
    }

    // GameLogTool on "UI Root": the FPS button (the overlay's last caption) opens the logged lines, 清除 clears them.
    [Fact]
    public void DebugOverlay_FpsButtonShowsTheLoggedLines_ClearEmptiesThem()
    {
        TestWorld.StartGame();
        string line = "Log:H_RequestVersion--- Count=1";
        Assert.DoesNotContain(line, Host.GuiCaptions);
        // The FPS button is the last caption the overlay draws.
        Host.ClickGui(Host.GuiCaptions[Host.GuiCaptions.Count - 1]);
        TestWorld.Frames(2);
        Assert.Contains(line, Host.GuiCaptions);
        Host.ClickGui("清除");
        TestWorld.Frames(2);
        Assert.DoesNotContain(line, Host.GuiCaptions);
        // Clearing empties the logged lines but keeps the overlay open, since its 清除 button is
        // still drawn.
        Assert.Contains("清除", Host.GuiCaptions);
    }
}
