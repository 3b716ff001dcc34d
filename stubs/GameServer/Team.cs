/*
 * Stand-in for the team server (TCP 8702): it keeps the connections that logged in with
 * TeamCmd.Login, accepts their heartbeats, and sends them the scrolling notice (RetSendNotice)
 * typed on the console as "notice SECONDS [TEXT]".
 */
using System.Collections.Generic;
using System.Net.Sockets;
using usercmd;

public static class Team
{
    static readonly List<Conn> _conns = new List<Conn>();

    static TcpListener _listener;

    public static void Start()
    {
        _listener = Conn.Listen(8702, OnMsg, OnClose);
    }

    /// <summary>Stops listening (for the tests); the connections made stay open.</summary>
    public static void Stop()
    {
        _listener.Stop();
    }

    static void OnMsg(Conn c, int id, byte[] body)
    {
        if (id == (int)TeamCmd.Login)
        {
            MsgTeamLogin req = Conn.Read<MsgTeamLogin>(body);
            c.Id = req.Id;
            c.Name = "team " + req.Id;
            if (!_conns.Contains(c)) _conns.Add(c);
            Program.Log("team login " + c.Id + " (" + _conns.Count + " connected)");
        }
        else if (id != (int)TeamCmd.HeartBeat)
        {
            Program.Log("team: message " + id + " ignored");
        }
    }

    static void OnClose(Conn c)
    {
        if (_conns.Remove(c)) Program.Log("team logout " + c.Id);
    }

    /// <summary>The client shows row 2 of the notice xml, which it fetches again when the notice comes; the typed text goes there.</summary>
    public static void Notice(uint seconds, string text)
    {
        Http.ScrollText = text;
        RetSendNotice notice = new RetSendNotice { MsgType = (uint)SystemMsgType.NORMAL_MSG, LastTm = seconds };
        foreach (Conn c in _conns) c.Send((int)TeamCmd.SendNotice, notice);
        Program.Log("notice " + seconds + " s to " + _conns.Count + " team connections: " + (text ?? "(the notice file's text)"));
    }
}
