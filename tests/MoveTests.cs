// Moving in the battle on map 1: the keys' requests, the server's moves through the
// behaviour tree, a tick's batch of messages, the debug switch to client moves with collision, the
// debug speed buttons and the stick's direction snapping.
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using usercmd;
using Xunit;

public class MoveTests
{
    // The hero 小明 (id 7) at cell (1,0), world (-4,0,4): a fixed obstacle below at (1,1), a crate right at (2,0).
    static Hero Battle()
    {
        // Cell (1,0) is world (-4,0,4), where x = cell x - 5 and z = 4 - cell z.
        MsgLoginResult result = new MsgLoginResult { ok = true, MapId = 1, Self = TestWorld.Player(7, "小明", 1, 0) };
        result.Others.Add(TestWorld.Player(8, "小红", 10, 8));
        result.Objs.Add(new MsgSceneObj { id = 1, templateid = 1002, cellx = 2, cellz = 0 });
        Hero hero = TestWorld.EnterBattle(result);
        TestWorld.Frames(3);
        return hero;
    }

    static GameObject Model(string name)
    {
        return GameObject.Find("GameOnly/SceneParent").transform.Find(name).gameObject;
    }

    static string Anim(GameObject model)
    {
        return model.GetComponent<Animator>().currentState;
    }

    static void Near(Vector3 want, Vector3 got)
    {
        // The tolerance is 0.1 because frame-stepped moves do not land exactly on a point.
        Assert.True(Vector3.Distance(want, got) < 0.1f, want + " expected, got " + got);
    }

    /// <summary>
    /// Two frames after the release let the stop be processed before the caller checks it.
    /// </summary>
    static void Hold(KeyCode key, int frames)
    {
        Host.SetKey(key, true);
        TestWorld.Frames(frames);
        Host.SetKey(key, false);
        TestWorld.Frames(2);
    }

    static PlayerMove Move(ulong id, int x, int z, bool stop = false)
    {
        return new PlayerMove { Id = id, nextposx = x, nextposz = z, isStop = stop };
    }

    static MsgMove ReadMove(Socket server)
    {
        // Each frame starts with 4 header bytes: the first three give, big-endian, the length of
        // what follows, and the fourth is not read here. Next come 2 bytes of message id, then the
        // protobuf body. The body length is therefore the length minus 2. For example, length 12
        // means a 10-byte body.
        byte[] head = Receive(server, 6);
        Assert.Equal((int)MsgType.Move, head[4] << 8 | head[5]);
        byte[] body = Receive(server, (head[0] << 16 | head[1] << 8 | head[2]) - 2);
        return ProtoBuf.Serializer.Deserialize<MsgMove>(new MemoryStream(body));
    }

    static byte[] Receive(Socket socket, int count)
    {
        byte[] buf = new byte[count];
        // Socket.Receive can return fewer bytes than asked for, so the loop keeps reading until
        // count bytes are in.
        for (int got = 0; got < count;)
        {
            got += socket.Receive(buf, got, count - got, SocketFlags.None);
        }
        return buf;
    }

    [Fact]
    public void Keys_SendTheDirectionAndTurnTheHero()
    {
        Battle();
        Socket server = TestWorld.ConnectGame();

        Host.SetKey(KeyCode.D, true);
        TestWorld.Frames(30);
        MsgMove walk = ReadMove(server);
        // D sends the direction (100, 0) together with the hero's real position (-400, 400), which
        // is world (-4,0,4) times 100.
        Assert.Equal(new[] { 100, 0, -400, 400 }, new[] { walk.X, walk.Z, walk.Realposx, walk.Realposz });
        Assert.True(Vector3.Angle(Vector3.right, Model("Hero/小明").transform.forward) < 5);
        Host.SetKey(KeyCode.D, false);
        TestWorld.Frames(2);
        MsgMove stop = ReadMove(server);
        Assert.Equal(new[] { 0, 0 }, new[] { stop.X, stop.Z });
        NetManager.instance.Disconnect(true);
        server.Close();
    }

    [Fact]
    public void ServerMoves_WalkAPlayerToItsTargetThenStop()
    {
        Battle();
        GameObject red = Model("小红");
        Assert.Equal("1", Anim(red));
        // 小红 starts at cell (10,8), world (5,0,-4). The target, real (400,-400), is world
        // (4,0,-4), so she walks toward -x. That is why x drops below 4.9 and she faces left.
        Singleton<BallCmdModel>.Instance.AddPlayerMove(Move(8, 400, -400));
        TestWorld.Frames(15);
        Assert.Equal("2", Anim(red));
        Assert.True(red.transform.position.x < 4.9f);
        Assert.True(Vector3.Angle(Vector3.left, red.transform.forward) < 5);

        Singleton<BallCmdModel>.Instance.AddPlayerMove(Move(8, 400, -400, true));
        TestWorld.Frames(30);
        Assert.Equal("1", Anim(red));
        // With isStop set she ends exactly on the target and goes back to state "1".
        Assert.Equal(new Vector3(4, 0, -4), red.transform.position);
    }

    static FrameMsg Frame(MsgType id, object msg)
    {
        MemoryStream body = new MemoryStream();
        ProtoBuf.Serializer.NonGeneric.Serialize(body, msg);
        return new FrameMsg { cmd = (uint)id, Data = body.ToArray() };
    }

    [Fact]
    public void FrameBatch_RunsTwentyMessagesAFrameInOrder()
    {
        Hero hero = Battle();
        FrameMsgSync sync = new FrameMsgSync();
        // Player 8's x goes 500 - 5i, so the 19th and last scene move targets 405, which is world
        // 4.05. The two hero moves are the 20th and 21st messages.
        for (int i = 1; i <= 19; i++)
        {
            MsgScene scene = new MsgScene();
            scene.Moves.Add(Move(8, 500 - 5 * i, -400));
            sync.List.Add(Frame(MsgType.Scene, scene));
        }
        sync.List.Add(Frame(MsgType.PlayerMoveCmd, Move(7, -400, 300)));
        sync.List.Add(Frame(MsgType.PlayerMoveCmd, Move(7, -400, 200)));

        // AddFrameMsg runs the first twenty messages at once. That covers all 19 scene moves and
        // the hero's move to z 3. The 21st, to z 2, waits for the next frame.
        Singleton<FrameMsgProcess>.Instance.AddFrameMsg(sync);
        Assert.Equal(new Vector3(4.05f, 0, -4), Singleton<SceneManager>.Instance.FindFighterByID(8).BHTreeData.m_vectSvrTargetPos);
        Assert.Equal(new Vector3(-4, 0, 3), hero.BHTreeData.m_vectSvrTargetPos);
        TestWorld.Frames(1);
        Assert.Equal(new Vector3(-4, 0, 2), hero.BHTreeData.m_vectSvrTargetPos);
    }

    [Fact]
    public void MoveDebug_ClientMovesStopAtObstaclesAndSlideAlongTheBorder()
    {
        Hero hero = Battle();
        TestWorld.Click("Button_MoveDebug");
        try
        {
            Assert.Equal("单机移动", GameObject.Find("Label_MoveDebug").GetComponent<UILabel>().text);
            Assert.False(MainEntry.MoveByServer);
            // S walks toward -z, into the fixed obstacle at cell (1,1), so the hero must not move.
            // D at 612 runs into the crate in the same way.
            Hold(KeyCode.S, 25);                        // the fixed obstacle at (-4,0,3)
            Near(new Vector3(-4, 0, 4), hero.Position);
            Hold(KeyCode.D, 25);                        // the crate at (-3,0,4)
            Near(new Vector3(-4, 0, 4), hero.Position);

            JoyStickMgr stick = JoyStickMgr.Instance;   // up and left: stopped by the top border, slides left
            // The drag state is set directly so the stick is read without input events. Offset
            // (-50, 50) points up and left.
            stick.m_blIsDraging = true;
            stick.StickTF.localPosition = new Vector3(-50, 50, 0);
            TestWorld.Frames(10);
            Assert.Equal("2", Anim(Model("Hero/小明")));
            Assert.True(hero.Position.x < -4.2f && hero.Position.z < 4.1f, hero.Position.ToString());
            TestWorld.Frames(20);
            // Cell (0,0) is world (-5,0,4), the corner where the top and left borders meet.
            Near(new Vector3(-5, 0, 4), hero.Position);   // and stops in the corner
            stick.OnDragEnd();
            TestWorld.Frames(3);
            Assert.Equal("1", Anim(Model("Hero/小明")));

            TestWorld.Click("Button_MoveDebug");
            Assert.Equal("联网移动", GameObject.Find("Label_MoveDebug").GetComponent<UILabel>().text);
            Assert.True(MainEntry.MoveByServer);
        }
        finally
        {
            // MoveByServer is static, and the other tests expect server moves, so it is restored
            // even if an assert fails.
            MainEntry.MoveByServer = true;
        }
    }

    [Fact]
    public void MoveSpeedDebug_RaisesAndLowersTheSpeedByHalf()
    {
        Hero hero = Battle();
        TestWorld.Click("Button_SpeedUp");
        // One SpeedUp gives 6.5, and two SpeedDowns then give 5.5. Each press changes the speed by
        // 0.5, so the hero started at 6.0.
        Assert.Equal(6.5f, hero.BHTreeData.m_fMoveSpeed);
        Assert.Equal("6.5", GameObject.Find("Label_MoveSpeed").GetComponent<UILabel>().text);
        TestWorld.Click("Button_SpeedDown");
        TestWorld.Click("Button_SpeedDown");
        Assert.Equal(5.5f, hero.BHTreeData.m_fMoveSpeed);
        Assert.Equal("5.5", GameObject.Find("Label_MoveSpeed").GetComponent<UILabel>().text);
    }

    [Fact]
    public void Stick_SnapsToTheNearAxisFavouringATurn()
    {
        Battle();
        JoyStickMgr stick = JoyStickMgr.Instance;
        stick.m_blIsDraging = true;
        // atan(2/10) is about 11 degrees, well inside the right axis.
        stick.StickTF.localPosition = new Vector3(10, 2, 0);   // 11 degrees above right
        TestWorld.Frames(3);
        Assert.Equal(Vector3.right, stick.AdjustJoystickDir());
        stick.StickTF.localPosition = new Vector3(7.66f, 6.43f, 0);   // 40 degrees above right: turns up
        TestWorld.Frames(3);
        // At 40 degrees, right is nearer, but the snap turns up. The next call, with the same
        // stick, returns right. The result depends on the previous direction as well as on the
        // stick.
        Assert.Equal(Vector3.forward, stick.AdjustJoystickDir());
        Assert.Equal(Vector3.right, stick.AdjustJoystickDir());   // after up, the same stick turns right
    }
}
