// From the game server's login reply into the battle on the shipped map 1, the
// other players coming and going, the ranking list, the lost link, and the map and avatar rules under them.
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using usercmd;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// Builds a successful map 1 login with self id 7 at cell (0,0), the given others, crate 1002
    /// at cell (2,0) and item template 1 at cell (4,1). A cell (x,z) lands at (-5 + x, 0, 4 - z),
    /// so the crate is at (-3,0,4).
    /// </summary>
    static MsgLoginResult Login(params MsgPlayer[] others)
    {
        MsgLoginResult result = new MsgLoginResult { ok = true, MapId = 1, Self = TestWorld.Player(7, "小明", 0, 0) };
        result.Others.AddRange(others);
        result.Objs.Add(new MsgSceneObj { id = 1, templateid = 1002, cellx = 2, cellz = 0 });
        result.Sitems.Add(new MsgSceneItem { id = 1, templateid = 1, cellx = 4, cellz = 1 });
        return result;
    }

    /// <summary>
    /// Looks only among the direct children of SceneParent and returns null when the name is
    /// absent, so tests can assert removal.
    /// </summary>
    static GameObject Unit(string name)
    {
        Transform t = GameObject.Find("GameOnly/SceneParent").transform.Find(name);
        return t == null ? null : t.gameObject;
    }

    [Fact]
    public void LoginResult_BuildsTheBattleAndClosesTheLoading()
    {
        TestWorld.StartGame();
        Singleton<LoadingMgr>.Instance.ShowLoading();   // as the login button does
        Singleton<BallCmdModel>.Instance.OnLoginResult(Login(TestWorld.Player(8, "小红", 10, 8)));
        TestWorld.Frames(1);
        // One frame after the reply the loading panel is still shown.
        Assert.True(GameObject.Find("pop_loading(Clone)").activeInHierarchy);
        // Pumps frames, at most 300, until the hero's model has finished loading.
        for (int i = 0; i < 300 && (SceneManager.Instance.m_hero == null || !SceneManager.Instance.m_hero.IsLoadFinised); i++)
        {
            Host.Frame(0.02f);
        }
        TestWorld.Frames(5);

        Assert.Null(GameObject.Find("pop_loading(Clone)"));
        GameObject hero = GameObject.Find("GameOnly/SceneParent/Hero/小明");
        // Cell (0,0) maps to the grid origin (-5,0,4).
        Assert.Equal(new Vector3(-5, 0, 4), hero.transform.position);
        Assert.Equal("小明", hero.GetComponentInChildren<NamebarTool>().label.text);
        // The shadow sits 0.01 above the hero's feet.
        Assert.Equal(new Vector3(-5, 0.01f, 4), GameObject.Find("hero_shadow(Clone)").transform.position);
        // Cell (10,8) maps to (-5+10, 0, 4-8) = (5,0,-4).
        Assert.Equal(new Vector3(5, 0, -4), Unit("小红").transform.position);
        Transform npcs = GameObject.Find("GameOnly/SceneParent/Npc").transform;
        Assert.Equal(21, npcs.childCount);                                  // 20 fixed obstacles and the crate
        Assert.Equal(new Vector3(-4, 0, 3), npcs.Find("12").position);       // obstacle at cell (1,1)
        Assert.Equal(new Vector3(-3, 0, 4), npcs.Find("2").position);        // the crate at cell (2,0)
        // The item's cell (4,1) maps to (-1,0,3).
        Assert.Equal(new Vector3(-1, 0, 3), Unit("buff_plus(Clone)").transform.position);
        Assert.True(GameObject.Find("Pop_BattlePanel(Clone)").activeInHierarchy);
        Assert.Equal("BG", SoundManager.instance.ASBackGround.clip.name);
        Assert.True(SoundManager.instance.ASBackGround.isPlaying);
    }

    [Fact]
    public void PlayersAddedAndRemoved_WhileLoadingAndAfter()
    {
        TestWorld.StartGame();
        BallCmdModel ball = Singleton<BallCmdModel>.Instance;
        ball.OnLoginResult(Login(TestWorld.Player(8, "小红", 10, 8)));
        ball.AddPlayer(TestWorld.Player(9, "小刚", 10, 0));       // still loading: kept for the build
        ball.AddPlayer(TestWorld.Player(10, "小华", 0, 8));
        // Removed while still loading, so 小红 is never built.
        ball.RemovesPlayer(8);
        TestWorld.Frames(60);
        Assert.Null(Unit("小红"));
        Assert.NotNull(Unit("小刚"));
        Assert.NotNull(Unit("小华"));

        ball.AddPlayer(TestWorld.Player(11, "小丽", 6, 4));
        ball.RemovesPlayer(9);
        TestWorld.Frames(10);
        // Added after loading, at cell (6,4) = (1,0,0).
        Assert.Equal(new Vector3(1, 0, 0), Unit("小丽").transform.position);
        Assert.Null(Unit("小刚"));
        Assert.NotNull(Unit("小华"));
    }

    [Fact]
    public void Top_FillsTheRankingRowsAndTheClock()
    {
        TestWorld.EnterBattle(Login(TestWorld.Player(8, "小红", 10, 8)));
        LocalDataManager.ID = 7;
        MsgTop top = new MsgTop { EndTime = 100 };
        top.players.Add(new MsgPlayer { id = 8, name = "小红", KillNum = 2 });
        top.players.Add(new MsgPlayer { id = 7, name = "小明" });
        Singleton<BattleDataModel>.Instance.UpdateTopPlayers(top);

        // EndTime 100 shows as 100 s = "01:40".
        Assert.Equal("01:40", TestWorld.Text("Label_Time"));
        Assert.Equal("小红", TestWorld.Text("Label_RankingList_1"));
        Assert.Equal("2", TestWorld.Text("Label_KillCount_1"));
        // Underlined because LocalDataManager.ID 7 is this player's id.
        Assert.Equal("[u]小明[/u]", TestWorld.Text("Label_RankingList_2"));
        // Two players give two rows and no third.
        Assert.Null(GameObject.Find("Label_RankingList_3"));
        Singleton<BattleDataModel>.Instance.SrcRoomTime -= 60;   // a minute later, on the next tick of the 1 s clock
        // Polls up to 100 times 20 ms for the clock to change.
        for (int i = 0; i < 100 && TestWorld.Text("Label_Time") == "01:40"; i++)
        {
            System.Threading.Thread.Sleep(20);
            TestWorld.Frames(1);
        }
        Assert.StartsWith("00:", TestWorld.Text("Label_Time"));
    }

    [Fact]
    public void LostLink_ShowsTheAlertWhoseOkGoesBackToLogin()
    {
        TestWorld.EnterBattle(Login());
        Socket server = TestWorld.ConnectGame();
        // Marks the link as logged in before the server side closes it.
        NetManager.instance.LoginOk = true;
        server.Close();
        // Waits up to 200 frames for the lost-link alert.
        for (int i = 0; i < 200 && GameObject.Find("Pop_AlertPanel(Clone)") == null; i++)
        {
            TestWorld.Frames(1);
            System.Threading.Thread.Sleep(2);
        }

        Assert.Equal("断线提示", TestWorld.Text("Pop_AlertPanel(Clone)/NoticeTitle"));
        UICamera.Notify(GameObject.Find("Pop_AlertPanel(Clone)/Button_Land"), "OnClick", null);
        TestWorld.Frames(2);
        // Going back to login removes the battle scene root and battle panel.
        Assert.Null(GameObject.Find("GameOnly"));
        Assert.Null(GameObject.Find("Pop_BattlePanel(Clone)"));
        Assert.NotNull(GameObject.Find("Pop_LoginPanel(Clone)"));
        Assert.Equal(GameStageMachine.StageType.Login, Singleton<GameStageMachine>.Instance.m_curStageType);
    }

    [Fact]
    public void MapGrid_ReadFromTheShippedFile()
    {
        TestWorld.Init();
        SceneGridCfgMgr grids = Singleton<SceneGridCfgMgr>.Instance;
        // Right after Init the grid is not loaded yet. It loads only while LoaderMgr.Update and
        // frames are pumped, up to 50 times.
        Assert.False(grids.CheckLoadedMapID(1));
        for (int i = 0; i < 50 && !grids.CheckLoadedMapID(1); i++)
        {
            LoaderMgr.Instance.Update();
            Host.Frame(0.02f);
        }
        MapGridData map = grids.GetSceneGridDataByMapID(1);
        Assert.Equal(new[] { -5, 4, 11, 9 }, new[] { map.m_startX, map.m_startZ, map.m_cols, map.m_rows });
        // 11 columns times 9 rows gives 99 cells.
        Assert.Equal(99, map.m_gridCellList.Count);
        // Index 12 is cellZ * cols + cellX = 1 * 11 + 1, an undestroyable wall; index 2 is cell
        // (2,0), where the crate stands.
        GridCellData wall = map.m_gridCellList[12];
        Assert.Equal(new[] { 1, 1, 1001, 12 }, new[] { wall.m_cellX, wall.m_cellZ, wall.m_cellObj, wall.m_cellIndex });
        Assert.Equal(GridCellData.GridCellType.UnDestroy, wall.m_cellType);
        Assert.Equal(GridCellData.GridCellType.CanDestroy, map.m_gridCellList[2].m_cellType);
        Assert.Equal(GridCellData.GridCellType.Normal, map.m_gridCellList[0].m_cellType);
    }

    [Fact]
    public void SceneInterface_CellsPositionsAndMapBounds()
    {
        TestWorld.Init();
        SceneInterface scene = Singleton<SceneInterface>.Instance;
        scene.InitAStarData(new MapGridData { m_startX = -5, m_startZ = 4, m_cols = 11, m_rows = 9 });
        Assert.Equal(new Vector3(-5, 0, 4), scene.CellPosToVector3(0, 0));
        Assert.Equal(new Vector3(5, 0, -4), scene.CellPosToVector3(10, 8));
        int x = 0, z = 0;
        // (1.4, -0.6) becomes x = 1.4 + 5 = 6.4, giving 6, and z = 4 + 0.6 = 4.6, giving 5, the
        // nearest cell. A point outside the map, as in the next call, gives (0,0).
        scene.GetCell(new Vector3(1.4f, 0, -0.6f), ref x, ref z);
        Assert.Equal(new[] { 6, 5 }, new[] { x, z });
        scene.GetCell(new Vector3(-9, 0, 9), ref x, ref z);
        Assert.Equal(new[] { 0, 0 }, new[] { x, z });
        // The map reaches half a cell past the outer cell centres: -5.5 is inside, -5.6 outside.
        Assert.True(scene.CheckPosInMap(new Vector3(-5.5f, 0, 4.5f)));
        Assert.True(scene.CheckPosInMap(new Vector3(5.5f, 0, -4.5f)));
        Assert.False(scene.CheckPosInMap(new Vector3(-5.6f, 0, 0)));
        Assert.False(scene.CheckPosInMap(new Vector3(0, 0, -4.6f)));
        // True for an index inside 0 to cols - 1 or rows - 1, so 10 and 8 pass while 11 and -1 do
        // not.
        Assert.True(scene.CheckOutX(10) && !scene.CheckOutX(11) && scene.CheckOutZ(8) && !scene.CheckOutZ(-1));
    }

    [Fact]
    public void Avatar_LoadsThroughItsStatesToRunAndDies()
    {
        TestWorld.StartGame();
        GameObject model = null;
        // The callback receives the model once it is built. Frames are pumped, up to 200, while
        // each new state is recorded.
        GameAvatar avatar = AvatarManager.Instance.Create(new List<string> { "42", "101" }, go => model = go);
        List<Avatar_State> seen = new List<Avatar_State> { avatar.State };
        for (int i = 0; i < 200 && avatar.State != Avatar_State.Run; i++)
        {
            Host.Frame(0.02f);
            if (seen[seen.Count - 1] != avatar.State)
            {
                seen.Add(avatar.State);
            }
        }
        Assert.Equal(new[] { Avatar_State.LoadBase, Avatar_State.LoadParts, Avatar_State.Combine, Avatar_State.Run }, seen);
        Assert.NotNull(model.GetComponent<Animator>());
        // The avatar is found by the first name in its list.
        Assert.Same(avatar, AvatarManager.Instance.Get("42"));

        // Two frames after Delete the avatar is Dead and no longer found.
        AvatarManager.Instance.Delete(avatar);
        TestWorld.Frames(2);
        Assert.Equal(Avatar_State.Dead, avatar.State);
        Assert.Null(AvatarManager.Instance.Get("42"));
    }
}
