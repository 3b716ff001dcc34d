// The network layer: frames over loopback TCP, the pool across threads, the game and team
// message tables through NetworkUpdater, and HttpClient against a loopback HTTP listener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityNetwork;
using usercmd;
using Xunit;

public class NetworkTests
{
    /// <summary>
    /// Waits up to 200 rounds of 10 ms. With frames set, it also runs a 0.02 s frame each round,
    /// for messages that are only handled in NetworkUpdater's frames.
    /// </summary>
    static bool WaitFor(Func<bool> done, bool frames = false)
    {
        for (int i = 0; i < 200 && !done(); i++)
        {
            if (frames)
            {
                Host.Frame(0.02f);
            }
            Thread.Sleep(10);
        }
        return done();
    }

    // A connected NetTCPClient and the server's socket on a loopback listener.
    static Socket Serve(Action<string, int> connect)
    {
        // Port 0 lets the system pick a free port. The listener is stopped after its one accept.
        // NoDelay sends small writes at once, so the two pieces below leave separately.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        Socket server = listener.AcceptSocket();
        listener.Stop();
        server.NoDelay = true;
        return server;
    }

    [Fact]
    public void Frame_WrittenThenReadInTwoPieces_GivesTheSameMessage()
    {
        NetTCPClient client = new NetTCPClient();
        List<MsgTop> got = new List<MsgTop>();
        client.curMessageParse.curMessageData.Reg<MsgTop>((int)MsgType.Top, got.Add);
        Socket server = Serve((ip, port) => client.Connect(ip, port));
        Assert.True(WaitFor(() => client.isConnected));

        MsgTop top = new MsgTop { EndTime = 300, WatchNum = 2 };
        top.players.Add(new MsgPlayer { id = 7, name = "小明", Realposx = -150 });
        // Frame one is sent whole with the first 8 bytes of frame two. That covers frame two's
        // 4-byte header, its 2-byte id and 2 body bytes, so the client must hold that part until
        // the rest arrives.
        byte[] first = MessageParse.Write(new NetPacketSend((int)MsgType.Top, new MsgTop { EndTime = 1 }));
        byte[] second = MessageParse.Write(new NetPacketSend((int)MsgType.Top, top));
        // The first piece ends inside the second frame's body, so that frame waits for the rest.
        server.Send(first.Concat(second.Take(8)).ToArray());
        Thread.Sleep(100);
        server.Send(second.Skip(8).ToArray());

        Assert.True(WaitFor(() =>
        {
            // Packets wait in the pool until something takes them. exce runs the registered
            // handler on this thread, which fills got.
            for (NetPacketRecv packet; (packet = client.curNetPool.GetRecvPacket()) != null;)
            {
                packet.exce();
            }
            return got.Count == 2;
        }));
        Assert.Equal(1u, got[0].EndTime);
        Assert.Equal(300u, got[1].EndTime);
        Assert.Equal(2u, got[1].WatchNum);
        Assert.Equal("小明", got[1].players[0].name);
        Assert.Equal(-150, got[1].players[0].Realposx);
        client.Close();
        server.Close();
    }

    [Fact]
    public void Frame_TooShortForAnId_ClosesTheConnection()
    {
        NetTCPClient client = new NetTCPClient();
        Socket server = Serve((ip, port) => client.Connect(ip, port));
        Assert.True(WaitFor(() => client.isConnected));
        // The length field says 1, and one byte follows, which cannot hold the 2-byte message id.
        server.Send(new byte[] { 0, 0, 1, 0, 0 });
        Assert.True(WaitFor(() => !client.isConnected));
        server.Close();
    }

    [Fact]
    public void NetPool_KeepsEveryPacketAcrossThreads()
    {
        const int each = 50000;
        NetPool pool = new NetPool();
        ManualResetEvent go = new ManualResetEvent(false);
        // Each of the 4 threads adds ids t * 50000 + i, so every id is unique, and the set counts
        // show that no packet was lost.
        Thread[] producers = Enumerable.Range(0, 4).Select(t => new Thread(() =>
        {
            go.WaitOne();
            for (int i = 0; i < each; i++)
            {
                pool.AddSendPacket(t * each + i, null);
                pool.AddRecvPacket(new NetPacketRecv(t * each + i, null, null));
            }
        })).ToArray();
        foreach (Thread producer in producers)
        {
            producer.Start();
        }
        go.Set();
        HashSet<int> sent = new HashSet<int>(), received = new HashSet<int>();
        while (true)
        {
            // This is read before draining, so after the last producer ends one more full drain
            // still runs before the loop breaks.
            bool finished = producers.All(p => !p.IsAlive);
            NetPacketSend s;
            NetPacketRecv r;
            while ((s = pool.GetSendPacket()) != null) sent.Add(s.msgId);
            while ((r = pool.GetRecvPacket()) != null) received.Add(r.msgId);
            if (finished) break;
        }
        Assert.Equal(4 * each, sent.Count);
        Assert.Equal(4 * each, received.Count);
        Assert.True(pool.sendEvent.WaitOne(0));
    }

    // One message from a loopback server to a connection of NetManager, run by NetworkUpdater's frames.
    static void Deliver(NetManager net, int msgId, object msg, Func<bool> arrived)
    {
        // Needs the NetworkUpdater that TestWorld.Init creates, since it is the one whose frames
        // dispatch the message.
        Assert.NotNull(NetworkUpdater.instance);
        Socket server = Serve((ip, port) => net.Connect(ip, port));
        Assert.True(WaitFor(() => net.isConnected, true));
        server.Send(MessageParse.Write(new NetPacketSend(msgId, msg)));
        Assert.True(WaitFor(arrived, true));
        net.Disconnect(true);
        server.Close();
    }

    [Fact]
    public void GameTable_LoginResult_ReachesBallCmdModel()
    {
        MsgLoginResult result = new MsgLoginResult { ok = true, Self = new MsgPlayer { id = 4242 }, MapId = 3 };
        result.Others.Add(new MsgPlayer { id = 5 });
        TestWorld.Init();
        Deliver(NetManager.instance, (int)MsgType.Login, result, () => BallCmdModel.Instance.Self != null);
        Assert.Equal(4242ul, BallCmdModel.Instance.Self.id);
        Assert.Equal(3u, BallCmdModel.Instance.MapID);
    }

    [Fact]
    public void TeamTable_SendNotice_ReachesTheScrollingNotice()
    {
        RetSendNotice notice = new RetSendNotice { MsgType = 1, LastTm = 36000 };
        TestWorld.Init();
        new GameObject("Camera").transform.parent = new GameObject("UI Root").transform;   // UIManager's parent
        Deliver(NetManager.instanceTeam, (int)TeamCmd.SendNotice, notice,
            () => NoticMsgScrollMgr.instance.TimeLable.text == "10:00:00");
    }

    [Fact]
    public void HttpClient_GivesTheReplyOrTheError()
    {
        TestWorld.Init();
        // A MainEntry object is registered as Instance with its component disabled, so its own
        // frame logic does not run.
        MainEntry main = new GameObject("MainEntry").AddComponent<MainEntry>();
        main.enabled = false;
        MainEntry.Instance = main;
        // A probe listener takes a free port and releases it, and the HttpListener then binds that
        // URL.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        Queue<string> replies = new Queue<string>(new[]
        {
            "{\"type\":\"RetLoginMsg\",\"data\":{\"Id\":12345678901,\"Account\":\"acc\"}}",
            "{\"type\":\"RetErrorMsg\",\"data\":{\"RetCode\":3}}",
        });
        List<string> forms = new List<string>();
        // This answers one request per queued reply, in order, and records each posted form.
        Task.Run(() =>
        {
            while (replies.Count > 0)
            {
                HttpListenerContext context = listener.GetContext();
                forms.Add(new StreamReader(context.Request.InputStream).ReadToEnd());
                byte[] body = Encoding.UTF8.GetBytes(replies.Dequeue());
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        });

        List<KeyValuePair<RetLoginMsg, RetErrorMsg>> got = new List<KeyValuePair<RetLoginMsg, RetErrorMsg>>();
        Action<RetLoginMsg, RetErrorMsg> cb = (ret, err) => got.Add(new KeyValuePair<RetLoginMsg, RetErrorMsg>(ret, err));
        for (int i = 0; i < 3; i++)
        {
            // The third request is sent after the listener stops, so it fails to connect.
            if (i == 2)
            {
                listener.Stop();
            }
            HttpClient.New(url, "RetLoginMsg", false).Request(1, cb, new object[] { 7ul, "acc", "pw" });
            Assert.True(WaitFor(() => got.Count == i + 1, true));
        }
        // The form carries the message id as msg, followed by the arguments as a0, a1 and so on,
        // in order.
        Assert.Equal("msg=1&a0=7&a1=acc&a2=pw", forms[0]);
        // 12345678901 is beyond the uint range and must come through as a ulong.
        Assert.Equal(12345678901ul, got[0].Key.Id);
        Assert.Equal("acc", got[0].Key.Account);
        Assert.Null(got[0].Value);
        Assert.Null(got[1].Key);
        // A RetErrorMsg reply gives a null result together with the server's RetCode.
        Assert.Equal(3u, got[1].Value.RetCode);
        Assert.Null(got[2].Key);
        // A failed connection is reported as an error with RetCode 1.
        Assert.Equal(1u, got[2].Value.RetCode);
    }
}
