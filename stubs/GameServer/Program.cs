/*
 * Stand-in for the game's three servers, all on 127.0.0.1: the login server (HTTP 8600, Http.cs),
 * the game server with its room (TCP 8701, Room.cs) and the team server (TCP 8702, Team.cs).
 * Options: --version X.Y.Z (the version text, default 0.0.8), --room-seconds N (room length, default 300).
 * Console lines: "end" ends the room now; "notice SECONDS [TEXT]" sends the scrolling notice.
 * The end of standard input does not stop it: it runs until killed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityNetwork;

public static class Program
{
    /// <summary>Every change of the servers' state happens under this lock.</summary>
    public static readonly object Gate = new object();
    public static string Version = "0.0.8";
    public static int RoomSeconds = 300;
    /// <summary>The repo folder that holds Assets (and stubs/GameServer/notice).</summary>
    public static string Root;

    public static void Main(string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--version") Version = args[++i];
            else if (args[i] == "--room-seconds") RoomSeconds = int.Parse(args[++i]);
        }
        Root = FindRoot(Directory.GetCurrentDirectory()) ?? FindRoot(AppContext.BaseDirectory);
        if (Root == null)
        {
            Log("no Assets folder above " + Directory.GetCurrentDirectory());
            return;
        }
        Http.Start();
        Room.Start();
        Team.Start();
        Log("ready: http://127.0.0.1:8600/ game 8701 team 8702, version " + Version + ", room " + RoomSeconds + " s, assets " + Path.Combine(Root, "Assets"));

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line.Trim());
        }
        Thread.Sleep(Timeout.Infinite);
    }

    static void Command(string line)
    {
        string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        uint seconds;
        if (words[0] == "end")
        {
            lock (Gate) Room.EndNow();
        }
        else if (words[0] == "notice" && words.Length > 1 && uint.TryParse(words[1], out seconds))
        {
            lock (Gate) Team.Notice(seconds, words.Length > 2 ? words[2] : null);
        }
        else
        {
            Log("commands: end | notice SECONDS [TEXT]");
        }
    }

    static string FindRoot(string dir)
    {
        for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
        {
            if (Directory.Exists(Path.Combine(d.FullName, "Assets"))) return d.FullName;
        }
        return null;
    }

    public static string AssetPath(string rel)
    {
        return Path.Combine(Root, "Assets", rel);
    }

    public static void Log(string text)
    {
        Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + text);
    }
}

/// <summary>
/// One TCP connection of the game or team server: its thread cuts the client's frames
/// ([3-byte length][compressed flag][2-byte id][protobuf body], big-endian) with BytesStream and
/// hands each message to the owner under Program.Gate; Send writes a frame built by MessageParse.Write.
/// </summary>
public class Conn
{
    public ulong Id;
    public string Name;
    Socket _socket;
    bool _closed;

    public static TcpListener Listen(int port, Action<Conn, int, byte[]> onMsg, Action<Conn> onClose)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                Conn c = new Conn();
                try { c._socket = listener.AcceptSocket(); } catch (Exception) { return; }
                c._socket.NoDelay = true;
                c._socket.SendTimeout = 3000;
                new Thread(() => c.Run(onMsg, onClose)) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    void Run(Action<Conn, int, byte[]> onMsg, Action<Conn> onClose)
    {
        BytesStream recvStream = new BytesStream(8192);
        BytesStream recvBuf = new BytesStream(8192);
        try
        {
            while (true)
            {
                recvStream.Clear();
                int n = _socket.Receive(recvStream.Buf);
                if (n <= 0) break;
                recvStream.Used = n;
                recvBuf.Append(recvStream);
                while (recvBuf.bytesAvailable > 4)
                {
                    int len = recvBuf.ReadInt24();
                    bool compressed = recvBuf.ReadByte() > 0;
                    if (len < 2) throw new IOException("frame too short");
                    if (recvBuf.bytesAvailable < len)
                    {
                        recvBuf.Pos -= 4;
                        break;
                    }
                    int id = recvBuf.ReadInt16();
                    byte[] body = recvBuf.ReadBytes(len - 2);
                    if (compressed) body = Unzip(body);
                    lock (Program.Gate) onMsg(this, id, body);
                    if (recvBuf.bytesAvailable == 0) recvBuf.Clear();
                }
            }
        }
        catch (SocketException)
        {
        }
        catch (Exception e)
        {
            if (!_closed) Program.Log("connection error: " + e.Message);
        }
        Close();
        lock (Program.Gate) onClose(this);
    }

    static byte[] Unzip(byte[] body)
    {
        using (MemoryStream output = new MemoryStream())
        {
            using (ZLibStream z = new ZLibStream(new MemoryStream(body), CompressionMode.Decompress)) z.CopyTo(output);
            return output.ToArray();
        }
    }

    public void Send(int msgId, object msg)
    {
        if (_closed) return;
        byte[] frame = MessageParse.Write(new NetPacketSend(msgId, msg));
        try
        {
            lock (this) _socket.Send(frame);
        }
        catch (Exception e)
        {
            Program.Log("send to " + Name + " failed: " + e.Message);
            Close();
        }
    }

    public void Close()
    {
        if (_closed) return;
        _closed = true;
        try { _socket.Shutdown(SocketShutdown.Both); } catch (Exception) { }
        _socket.Close();
    }

    /// <summary>The protobuf body of a message, as FrameMsg.Data carries it.</summary>
    public static byte[] Body(object msg)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            ProtoBuf.Serializer.NonGeneric.Serialize(ms, msg);
            return ms.ToArray();
        }
    }

    public static T Read<T>(byte[] body)
    {
        return ProtoBuf.Serializer.Deserialize<T>(new MemoryStream(body ?? new byte[0]));
    }
}
