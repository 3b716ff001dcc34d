// Bombs and their explosions, crates broken and their props, deaths, the dead panel
// and relife on map 1, as the game server's messages reach BallCmdModel; and the buffering while the map loads.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using usercmd;
using Xunit;

/// <summary>
/// Each test enters map 1 through TestWorld with the same login snapshot, then calls BallCmdModel
/// directly as the server's messages would, and checks the objects under GameOnly/SceneParent, the
/// A* grid, the collider data and the last sound clips.
/// </summary>
public class BombTests
{
    // 小明 (id 7) at cell (0,0), 小红 (8) at (10,8); crates 1 at (2,0) and 2 at (4,2); walls at odd (x, z).
    static MsgLoginResult Login()
    {
        MsgLoginResult result = new MsgLoginResult { ok = true, MapId = 1, Self = TestWorld.Player(7, "小明", 0, 0) };
        result.Others.Add(TestWorld.Player(8, "小红", 10, 8));
        result.Objs.Add(new MsgSceneObj { id = 1, templateid = 1002, cellx = 2, cellz = 0 });
        result.Objs.Add(new MsgSceneObj { id = 2, templateid = 1002, cellx = 4, cellz = 2 });
        return result;
    }

    static List<MsgBomb> Bomb(uint id, int cellX, int cellZ)
    {
        // Converts a cell to the server's real position: x = (cellX - 5) * 100 and z = (4 - cellZ)
        // * 100. For cell (3,2) this gives (-200, 200), and the bomb then shows at world (-2,0,2),
        // so the scene divides real positions by 100.
        return new List<MsgBomb> { new MsgBomb { id = id, ownerid = 7, templateid = 101, Realposx = (cellX - 5) * 100, Realposz = (4 - cellZ) * 100 } };
    }

    // Positions of the scene's units of that name (pooled ones have left SceneParent).
    static List<Vector3> At(string name)
    {
        // Only direct children of SceneParent whose name matches exactly are counted. Units nested
        // deeper, such as those under Hero or Npc, are not found. The order follows the child
        // order, so callers that compare several positions sort them first.
        List<Vector3> found = new List<Vector3>();
        Transform scene = GameObject.Find("GameOnly/SceneParent").transform;
        for (int i = 0; i < scene.childCount; i++)
        {
            if (scene.GetChild(i).name == name)
            {
                found.Add(scene.GetChild(i).position);
            }
        }
        return found;
    }

    static GameObject Npc(int index)
    {
        // Children of the Npc group are named by grid index. In these tests the index is x + 11 *
        // z: crate 1 at (2,0) is 2, crate 2 at (4,2) is 26, and a crate at (0,2) is 22. The method
        // returns null when the child is gone, so tests can assert a removal.
        Transform t = GameObject.Find("GameOnly/SceneParent/Npc").transform.Find(index.ToString());
        return t == null ? null : t.gameObject;
    }

    static string Anim(string path)
    {
        return GameObject.Find(path).GetComponent<Animator>().currentState;
    }

    // Frames in real time (explosions and effects run on the real clock), at most about 4 s.
    static bool Until(Func<bool> done)
    {
        // Runs at most 400 rounds of a 10 ms sleep plus one 0.02 s frame, so it waits about 4 s of
        // real time at most. The final done() call lets a condition met on the last frame still
        // pass.
        for (int i = 0; i < 400 && !done(); i++)
        {
            Thread.Sleep(10);
            Host.Frame(0.02f);
        }
        return done();
    }

    [Fact]
    public void Bomb_PutThenExploded_CrossSpreadsToItsRadiusStopsAtWallsAndCrates()
    {
        TestWorld.EnterBattle(Login());
        // Makes the local player the bomb's owner, id 7 in Bomb().
        LocalDataManager.ID = 7;
        BallCmdModel ball = Singleton<BallCmdModel>.Instance;
        SceneInterface scene = Singleton<SceneInterface>.Instance;
        ball.AddBomb(Bomb(5, 3, 2));      // walls above and below, crate 2 at (4,2)
        TestWorld.Frames(1);
        Assert.Equal(new[] { new Vector3(-2, 0, 2) }, At("water_boll(Clone)"));
        Assert.Equal("put", SoundManager.instance.m_asPut.clip.name);
        // A standing bomb blocks its cell in the A* grid, and the explosion frees it again, as the
        // check after it shows.
        Assert.False(scene.GetAStarNode(3, 2).walkable);

        ball.RemoveBomb(new MsgBombExp { Id = 5, radius = 2 });
        // Pieces appear over several real-time frames, so the test waits for all four before it
        // checks where they are.
        Assert.True(Until(() => At("water_boll_boom(Clone)").Count == 4));
        for (int i = 0; i < 10; i++)      // time to spread further, if it would
        {
            Thread.Sleep(20);
            Host.Frame(0.02f);
        }
        // Sorted by x because At returns pieces in child order. Cell x maps to world x - 5, so
        // cells 1 to 4 on row 2 give x from -4 to -1, each at a height of 0.6.
        List<Vector3> pieces = At("water_boll_boom(Clone)");
        pieces.Sort((a, b) => a.x.CompareTo(b.x));
        // (1,2) and (2,2) to the left, the centre (3,2), the crate (4,2); nothing on the walls or past the crate
        Assert.Equal(new[] { new Vector3(-4, 0.6f, 2), new Vector3(-3, 0.6f, 2), new Vector3(-2, 0.6f, 2), new Vector3(-1, 0.6f, 2) }, pieces);
        Assert.Empty(At("water_boll(Clone)"));
        Assert.True(scene.GetAStarNode(3, 2).walkable);
        Assert.Equal("blast", SoundManager.instance.m_asExplode.clip.name);
        // Taken after the pieces are seen, so the elapsed time measures how long they stay, not
        // how long they took to appear.
        float shown = Time.realtimeSinceStartup;
        Assert.True(Until(() => At("water_boll_boom(Clone)").Count == 0));
        Assert.True(Time.realtimeSinceStartup - shown > 1.5f);    // BombConfig 101's DelayTime, 2 s
    }

    [Fact]
    public void CrateKilled_ItsCellFreed_ThenItsPropAddedAndTaken()
    {
        TestWorld.EnterBattle(Login());
        BallCmdModel ball = Singleton<BallCmdModel>.Instance;
        SceneInterface scene = Singleton<SceneInterface>.Instance;
        // The collider mesh is keyed by the grid index of crate 1's cell (2,0), which is 2, not by
        // the object id 1.
        Assert.True(ColliderUnit.Instance.m_ColliderData.DicMsg.ContainsKey(2));
        ball.OnKillObj(1);
        TestWorld.Frames(1);
        Assert.Null(Npc(2));
        Assert.NotNull(Npc(26));
        // The break effect stands at the crate's cell: (2,0) gives world x 2 - 5 = -3 and z 4 - 0
        // = 4.
        Assert.Equal(new[] { new Vector3(-3, 0, 4) }, At("npc_box_break(Clone)"));
        Assert.True(scene.GetAStarNode(2, 0).walkable);
        Assert.False(ColliderUnit.Instance.m_ColliderData.DicMsg.ContainsKey(2));

        // A prop of template 1 on the freed cell shows as buff_plus and needs two frames to
        // appear. Removal at 235 is by item id, not by cell.
        ball.AddSceneItem(new List<MsgSceneItem> { new MsgSceneItem { id = 3, templateid = 1, cellx = 2, cellz = 0 } });
        TestWorld.Frames(2);
        Assert.Equal(new[] { new Vector3(-3, 0, 4) }, At("buff_plus(Clone)"));
        ball.RemoveSceneItem(new List<SItemDelInfo> { new SItemDelInfo { id = 3 } });
        TestWorld.Frames(1);
        Assert.Empty(At("buff_plus(Clone)"));
    }

    [Fact]
    public void WhileTheMapLoads_MessagesEditTheSnapshotThatIsBuiltAfter()
    {
        TestWorld.StartGame();
        BallCmdModel ball = Singleton<BallCmdModel>.Instance;
        // Starts the map load, and the messages below arrive before it ends. The checks after
        // loading show each one applied to what is built. Crate 1 is gone and crate 3 exists as
        // Npc(22). Bomb 5 stands at (-4,0,4). Bomb 6, put and exploded, leaves nothing. Of the two
        // props, only item 3 remains, at (-3,0,2).
        ball.OnLoginResult(Login());
        Assert.True(Singleton<SceneInterface>.Instance.IsLoadBattleStep);
        ball.OnKillObj(1);
        ball.AddCellObj(new List<MsgSceneObj> { new MsgSceneObj { id = 3, templateid = 1002, cellx = 0, cellz = 2 } });
        ball.AddBomb(Bomb(5, 1, 0));
        ball.AddBomb(Bomb(6, 0, 1));
        ball.RemoveBomb(new MsgBombExp { Id = 6, radius = 2 });
        ball.AddSceneItem(new List<MsgSceneItem> { new MsgSceneItem { id = 3, templateid = 1, cellx = 2, cellz = 2 }, new MsgSceneItem { id = 4, templateid = 2, cellx = 3, cellz = 2 } });
        ball.RemoveSceneItem(new List<SItemDelInfo> { new SItemDelInfo { id = 4 } });
        // Frames until the hero exists and reports its load finished, capped at 300 frames so a
        // stuck load fails the asserts instead of hanging.
        for (int i = 0; i < 300 && (SceneManager.Instance.m_hero == null || !SceneManager.Instance.m_hero.IsLoadFinised); i++)
        {
            Host.Frame(0.02f);
        }
        TestWorld.Frames(2);

        Assert.False(Singleton<SceneInterface>.Instance.IsLoadBattleStep);
        Assert.Null(Npc(2));
        Assert.NotNull(Npc(26));
        Assert.NotNull(Npc(22));
        Assert.Equal(new[] { new Vector3(-4, 0, 4) }, At("water_boll(Clone)"));
        Assert.Equal(new[] { new Vector3(-3, 0, 2) }, At("buff_plus(Clone)"));
        Assert.Empty(At("buff_qianghua(Clone)"));
    }

    [Fact]
    public void Deaths_TheDeadPanelAfterOneAndAHalfSeconds_ReturnGoesBackToLogin()
    {
        TestWorld.EnterBattle(Login());
        // A game connection is opened so the Return button has one to close; the test later
        // asserts it is gone.
        Socket server = TestWorld.ConnectGame();
        BallCmdModel ball = Singleton<BallCmdModel>.Instance;
        ball.AddPlayerDeath(new MsgDeath { Id = 8 });
        // The victim gets its DeathBox, then everyone the MsgDeath.
        ball.AddHeroDeath(new DeathBox { Id = 7, killName = "小红", LiveTime = 65, DeadNum = 2, KillNum = 1 });
        ball.AddPlayerDeath(new MsgDeath { Id = 7 });
        // After 70 frames the panel is not up yet, and ten frames later it is. This brackets the
        // delay given in the test name.
        TestWorld.Frames(70);
        Assert.Equal("3", Anim("GameOnly/SceneParent/小红"));
        Assert.Equal("3", Anim("GameOnly/SceneParent/Hero/小明"));
        Assert.Equal("death", SoundManager.instance.m_asDeath.clip.name);
        Assert.Null(GameObject.Find("Pop_HeroDeadPanel(Clone)"));
        TestWorld.Frames(10);
        // The killer's name comes from DeathBox.killName. The surrounding [rrggbb]…[-] and
        // [u]…[/u] tags are label markup for colour and underline.
        Assert.Equal("[a0bdff]你被[-][cbdef7][u]小红[/u][-][a0bdff]炸死了!", TestWorld.Text("Pop_HeroDeadPanel(Clone)/Label_KillMessage"));
        // LiveTime is in seconds and is shown as mm:ss, so 65 becomes 01:05.
        Assert.Equal("01:05", TestWorld.Text("Pop_HeroDeadPanel(Clone)/Label_Survival"));
        Assert.Equal("2", TestWorld.Text("Pop_HeroDeadPanel(Clone)/Label_Died"));
        Assert.Equal("1", TestWorld.Text("Pop_HeroDeadPanel(Clone)/Label_kill"));

        // Return leaves the battle completely. The stage goes back to Login, the GameOnly root and
        // both battle panels are destroyed, and the game connection closes.
        TestWorld.Click("Button_Return");
        TestWorld.Frames(2);
        Assert.Equal(GameStageMachine.StageType.Login, Singleton<GameStageMachine>.Instance.m_curStageType);
        Assert.Null(GameObject.Find("GameOnly"));
        Assert.Null(GameObject.Find("Pop_HeroDeadPanel(Clone)"));
        Assert.Null(GameObject.Find("Pop_BattlePanel(Clone)"));
        Assert.NotNull(GameObject.Find("Pop_LoginPanel(Clone)"));
        Assert.False(NetManager.instance.isConnected);
        server.Close();
    }

    [Fact]
    public void PlayOn_RelifesTheHeroAtItsCellWithAnEffectGoneAfterTwoSeconds()
    {
        TestWorld.EnterBattle(Login());
        BallCmdModel ball = Singleton<BallCmdModel>.Instance;
        // Only the DeathBox is sent, which is enough for the dead panel to open for the local
        // player with id 7.
        ball.AddHeroDeath(new DeathBox { Id = 7, killName = "小明", LiveTime = 3, DeadNum = 1 });
        TestWorld.Frames(80);
        TestWorld.Click("Button_PlayOn");
        TestWorld.Frames(1);
        Assert.Null(GameObject.Find("Pop_HeroDeadPanel(Clone)"));

        // The real position (500, -400) divided by 100 gives world (5,0,-4), which is where the
        // hero must stand after relife.
        ball.AddPlayerReLife(new MsgRelife { Id = 7, Realposx = 500, Realposz = -400 });
        float relife = Time.realtimeSinceStartup;
        TestWorld.Frames(2);
        Assert.Equal(new Vector3(5, 0, -4), GameObject.Find("GameOnly/SceneParent/Hero/小明").transform.position);
        Assert.Equal("1", Anim("GameOnly/SceneParent/Hero/小明"));
        Assert.NotNull(GameObject.Find("GameOnly/SceneParent/Hero/小明/pop_fuhuo(Clone)"));
        Assert.True(Until(() => GameObject.Find("GameOnly/SceneParent/Hero/小明/pop_fuhuo(Clone)") == null));
        // The effect is removed on the real clock, so the elapsed real time must exceed 1.9 s for
        // the two seconds in the test name.
        Assert.True(Time.realtimeSinceStartup - relife > 1.9f);
    }
}
