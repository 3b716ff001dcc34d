// The room's end and its board, back to login and into a second battle that starts
// clean, the battle clock, and the scrolling notice from the team server (its text over HTTP from the
// server stand-in in this process).
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using usercmd;
using Xunit;

public class RoomEndTests
{
    /// <summary>
    /// Builds a login reply on map 1 for the given self and others, with two scene objects of
    /// template 1002 at cells (2,0) and (4,2); the second battle counts both again after object 1
    /// was killed in the first.
    /// </summary>
    static MsgLoginResult Login(MsgPlayer self, params MsgPlayer[] others)
    {
        MsgLoginResult result = new MsgLoginResult { ok = true, MapId = 1, Self = self };
        result.Others.AddRange(others);
        result.Objs.Add(new MsgSceneObj { id = 1, templateid = 1002, cellx = 2, cellz = 0 });
        result.Objs.Add(new MsgSceneObj { id = 2, templateid = 1002, cellx = 4, cellz = 2 });
        return result;
    }

    /// <summary>
    /// Two board rows, ranks 1 and 2. The first Location packs 156 into its upper 16 bits, which
    /// the board test expects as sprite flag_156; the second has no Location, and its Money of 0
    /// must show as "--".
    /// </summary>
    static MsgEndRoom End()
    {
        MsgEndRoom end = new MsgEndRoom();
        end.players.Add(new EndPlayer { Id = 8, Name = "小红", Rank = 1, KillNum = 3, DeadNum = 0, Money = 31, Location = (156 << 16) + 31 });
        end.players.Add(new EndPlayer { Id = 7, Name = "小明", Rank = 2, KillNum = 0, DeadNum = 1, Money = 0 });
        return end;
    }

    [Fact]
    public void RoomEnd_TheBoardRowsInRankOrder_OneMoreGoesBackToLogin()
    {
        TestWorld.EnterBattle(Login(TestWorld.Player(7, "小明", 0, 0), TestWorld.Player(8, "小红", 10, 8)));
        BallCmdModel ball = Singleton<BallCmdModel>.Instance;
        ball.AddHeroDeath(new DeathBox { Id = 7, killName = "小红", DeadNum = 1 });   // dies just before the end
        ball.RoomEnd(End());
        // 100 frames of 0.02 s give the board time to replace the battle and death panels.
        TestWorld.Frames(100);

        Assert.Null(GameObject.Find("Pop_BattlePanel(Clone)"));
        Assert.Null(GameObject.Find("Pop_HeroDeadPanel(Clone)"));
        // The rows are named by rank, 1 and 2, and the paths below address them that way.
        Assert.Equal(2, GameObject.Find("Grid_RankList").transform.childCount);
        string first = "Pop_GameOverPanel(Clone)/Grid_RankList/1/", second = "Pop_GameOverPanel(Clone)/Grid_RankList/2/";
        Assert.Equal(new[] { "1", "小红", "3", "0", "31", "上海" }, new[] { TestWorld.Text(first + "Label_Ranking"), TestWorld.Text(first + "Label_Name"),
            TestWorld.Text(first + "Label_Kill"), TestWorld.Text(first + "Label_Died"), TestWorld.Text(first + "Label_Token"), TestWorld.Text(first + "Label_Position") });
        Assert.Equal("flag_156", GameObject.Find(first + "Sprite_Position").GetComponent<UISprite>().spriteName);
        Assert.Equal(new[] { "2", "小明", "0", "1", "--" }, new[] { TestWorld.Text(second + "Label_Ranking"), TestWorld.Text(second + "Label_Name"),
            TestWorld.Text(second + "Label_Kill"), TestWorld.Text(second + "Label_Died"), TestWorld.Text(second + "Label_Token") });
        // Rank 1 must stand above rank 2, so its label's world y is the larger.
        Assert.True(GameObject.Find(first + "Label_Name").transform.position.y > GameObject.Find(second + "Label_Name").transform.position.y);

        // Button_OneMore must lead to the login stage and remove the whole GameOnly root together
        // with the board.
        TestWorld.Click("Button_OneMore");
        TestWorld.Frames(2);
        Assert.Equal(GameStageMachine.StageType.Login, Singleton<GameStageMachine>.Instance.m_curStageType);
        Assert.Null(GameObject.Find("GameOnly"));
        Assert.Null(GameObject.Find("Pop_GameOverPanel(Clone)"));
        Assert.NotNull(GameObject.Find("Pop_LoginPanel(Clone)"));
    }

    [Fact]
    public void SecondBattle_AfterTheBoard_StartsOnAFreshMapRankingAndClock()
    {
        TestWorld.EnterBattle(Login(TestWorld.Player(7, "小明", 0, 0), TestWorld.Player(8, "小红", 10, 8)));
        // The local id is set to 7, the self of both login replies below.
        LocalDataManager.ID = 7;
        BallCmdModel ball = Singleton<BallCmdModel>.Instance;
        // The first room shows two players and 20 s left; the second room must show neither player
        // 8's row nor these kills.
        MsgTop top = new MsgTop { EndTime = 20 };
        top.players.Add(new MsgPlayer { id = 8, name = "小红", KillNum = 3 });
        top.players.Add(new MsgPlayer { id = 7, name = "小明" });
        Singleton<BattleDataModel>.Instance.UpdateTopPlayers(top);
        // Object 1 is killed and a bomb is left lying, so the fresh map must bring back both
        // crates and no bomb.
        ball.OnKillObj(1);
        ball.AddBomb(new List<MsgBomb> { new MsgBomb { id = 1, ownerid = 7, Realposx = -500, Realposz = 400 } });   // still lying at the end
        TestWorld.Frames(2);
        ball.RoomEnd(End());
        TestWorld.Frames(2);
        TestWorld.Click("Button_OneMore");
        TestWorld.Frames(2);

        // The next room: the server's login reply, then its first MsgTop, while the map loads.
        ball.OnLoginResult(Login(TestWorld.Player(7, "小明", 10, 8)));
        top = new MsgTop { EndTime = 300 };
        top.players.Add(new MsgPlayer { id = 7, name = "小明" });
        Singleton<BattleDataModel>.Instance.UpdateTopPlayers(top);
        // The same wait as EnterBattle: at most 300 frames until the new hero has loaded.
        for (int i = 0; i < 300 && (SceneManager.Instance.m_hero == null || !SceneManager.Instance.m_hero.IsLoadFinised); i++)
        {
            Host.Frame(0.02f);
        }
        TestWorld.Frames(2);

        Transform scene = GameObject.Find("GameOnly/SceneParent").transform;
        Assert.Equal(22, scene.Find("Npc").childCount);                     // 20 walls and both crates again
        Assert.NotNull(scene.Find("Npc/2"));
        Assert.Null(scene.Find("小红"));
        Assert.Null(scene.Find("water_boll(Clone)"));
        // Cell (10,8) stands at world (10 - 5, 0, 4 - 8) = (5, 0, -4) by TestWorld.Player's
        // mapping.
        Assert.Equal(new Vector3(5, 0, -4), scene.Find("Hero/小明").position);
        // The second MsgTop's EndTime of 300 s shows as 05:00, so the clock follows the new top
        // and not the first room's 20.
        Assert.Equal("05:00", TestWorld.Text("Pop_BattlePanel(Clone)/Label_Time"));
        Assert.Equal("[u]小明[/u]", TestWorld.Text("Label_RankingList_1"));
        Assert.Equal("0", TestWorld.Text("Label_KillCount_1"));
        Assert.Null(GameObject.Find("Label_RankingList_2"));
        // A bomb may reuse id 1 after the end; 500 and -400 cm on the wire land at (5, 0, -4).
        ball.AddBomb(new List<MsgBomb> { new MsgBomb { id = 1, ownerid = 7, Realposx = 500, Realposz = -400 } });
        TestWorld.Frames(1);
        Assert.Equal(new Vector3(5, 0, -4), scene.Find("water_boll(Clone)").position);

        // The death panel shows LiveTime 4 as 00:04.
        ball.AddHeroDeath(new DeathBox { Id = 7, killName = "小明", LiveTime = 4, DeadNum = 1 });
        TestWorld.Frames(80);
        Assert.Equal("00:04", TestWorld.Text("Pop_HeroDeadPanel(Clone)/Label_Survival"));
    }

    [Fact]
    public void Clock_SecondsLeftSinceTheLastTop_AsMinutesAndSeconds()
    {
        TestWorld.Init();
        BattleDataModel data = Singleton<BattleDataModel>.Instance;
        // GetLastTime counts the seconds left from SrcRoomTime, which the test moves back to stand
        // for time passing.
        data.UpdateTopPlayers(new MsgTop { EndTime = 125 });
        Assert.Equal(125u, data.GetLastTime());
        // 125 - 5.5 leaves 119.5, which must read 120; 200 more seconds would go below zero and
        // must give 0.
        data.SrcRoomTime -= 5.5f;
        Assert.Equal(120u, data.GetLastTime());
        data.SrcRoomTime -= 200;
        Assert.Equal(0u, data.GetLastTime());
        Assert.Equal("02:00", QQMath.GetCountTime(120));
        Assert.Equal("01:05", QQMath.GetCountTime(65));
        Assert.Equal("00:00", QQMath.GetCountTime(0));
        // A negative count shows as all zeros; 3665 s is 1 h, 1 min and 5 s.
        Assert.Equal("00:00:00", QQMath.GetDefualtTime(-3));
        Assert.Equal("01:01:05", QQMath.GetDefualtTime(3665));
    }

    [Fact]
    public void Notice_ShowsTitleTextAndCountdown_GoneAtZero()
    {
        TestServer.Start();
        try
        {
            TestWorld.StartGame();
            DateTime opened = DateTime.Now;
            // A notice of type 1 lasting 3 s.
            NoticMsgScrollMgr.instance.Open(new RetSendNotice { MsgType = 1, LastTm = 3 });
            Assert.Equal("系统公告", TestWorld.Text("Pop_SeverNoticMsg(Clone)/Root/Title"));
            Assert.Equal("00:00:03", TestWorld.Text("Pop_SeverNoticMsg(Clone)/Root/Time"));
            string text = "Pop_SeverNoticMsg(Clone)/Root/Time/ScrollView/Text";
            string shown = null;
            bool counted = false;
            // Each round sleeps 20 ms of real time and runs one frame, for at most 250 rounds, and
            // ends once the panel is gone.
            for (int i = 0; i < 250 && GameObject.Find("Pop_SeverNoticMsg(Clone)") != null; i++)
            {
                // The scroll text arrives over HTTP; the first time it is there, one 0.1 s frame
                // must move it 5 units left.
                if (shown == null && TestWorld.Text(text).Length > 0)
                {
                    shown = TestWorld.Text(text);
                    float x = GameObject.Find(text).transform.localPosition.x;
                    Host.Frame(0.1f);
                    Assert.Equal(x - 5f, GameObject.Find(text).transform.localPosition.x, 3);   // 50 a second to the left
                }
                // The fixed-width "00:00:0N" text makes the string comparison match the numeric
                // one, so any lower second counts.
                counted |= TestWorld.Text("Pop_SeverNoticMsg(Clone)/Root/Time").CompareTo("00:00:03") < 0;   // it may skip a second
                Thread.Sleep(20);
                Host.Frame(0.02f);
            }
            Assert.Equal("服务器即将维护，请及时结束当前对局。", shown);
            Assert.True(counted);
            Assert.Null(GameObject.Find("Pop_SeverNoticMsg(Clone)"));
            // A 3 s notice removed with less than a second left needs roughly 2 s of real time;
            // the upper bound leaves room for slow frames.
            Assert.InRange((DateTime.Now - opened).TotalSeconds, 1.9, 6);     // gone once less than a second is left
        }
        finally
        {
            TestServer.Stop();
        }
    }
}
