/*
 * Stand-in for the login server over HTTP (http://127.0.0.1:8600/): /s1/ and /s2/ are two login
 * servers with separate account stores (account login, detail info, match list, set icon; form
 * fields msg and a0.., replies {"type":"<usercmd class>","data":{..}} written by LitJson), plus the
 * version text (/version.txt), the download page (/download) and the notice files (/notice/..., from
 * stubs/GameServer/notice). Accounts live in memory for as long as the stand-in runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;
using LitJson;
using usercmd;

public class Account
{
    public ulong Id;
    public string Name;
    public string Password;
    public string Server;
    public uint Icon;
    /// <summary>(country &lt;&lt; 16) + city; every account gets the client's own default place (UserDataView).</summary>
    public uint Location = (156 << 16) + 31;
    /// <summary>The rooms it finished, newest first.</summary>
    public List<EndPlayer> Results = new List<EndPlayer>();
}

public static class Http
{
    /// <summary>Ids are unique over both stores, so the game room can tell the account from the id alone.</summary>
    static ulong _lastId;
    static readonly Dictionary<string, Dictionary<ulong, Account>> _stores = new Dictionary<string, Dictionary<ulong, Account>>
    {
        { "s1", new Dictionary<ulong, Account>() },
        { "s2", new Dictionary<ulong, Account>() },
    };
    /// <summary>Text of the scrolling notice (row 2 of the notice xml) typed on the console; null = the file's.</summary>
    public static string ScrollText;

    static HttpListener _listener;

    public static void Start()
    {
        HttpListener listener = _listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:8600/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch (Exception) { return; }
                // A reply fails when the client or (after Stop) the listener has gone.
                ThreadPool.QueueUserWorkItem(_ => { try { Serve(ctx); } catch (Exception) { } });
            }
        }) { IsBackground = true }.Start();
    }

    /// <summary>Stops listening (the tests' "server stopped"); Start listens again.</summary>
    public static void Stop()
    {
        _listener.Close();
    }

    public static Account Find(ulong id)
    {
        foreach (Dictionary<ulong, Account> store in _stores.Values)
        {
            Account acc;
            if (store.TryGetValue(id, out acc)) return acc;
        }
        return null;
    }

    static void Serve(HttpListenerContext ctx)
    {
        string path = ctx.Request.Url.AbsolutePath;
        int status = 200;
        string type = "text/plain; charset=utf-8";
        string text;
        try
        {
            string[] parts = path.Trim('/').Split('/');
            if (_stores.ContainsKey(parts[0]))
            {
                NameValueCollection form = HttpUtility.ParseQueryString(ctx.Request.Url.Query);
                using (StreamReader reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                {
                    form.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
                }
                lock (Program.Gate) text = Answer(parts[0], form);
                type = "application/json; charset=utf-8";
            }
            else if (path == "/version.txt")
            {
                text = Program.Version;
            }
            else if (path == "/download")
            {
                text = "<html><body><h1>Download</h1><p>Version " + Program.Version + " of the game.</p></body></html>";
                type = "text/html; charset=utf-8";
            }
            else if (parts.Length == 2 && parts[0] == "notice" && File.Exists(NoticeFile(parts[1])))
            {
                text = File.ReadAllText(NoticeFile(parts[1]));
                if (parts[1].EndsWith(".xml")) lock (Program.Gate) text = WithScrollText(text);
            }
            else
            {
                status = 404;
                text = "not found";
            }
        }
        catch (Exception e)
        {
            status = 500;
            text = e.Message;
        }
        Program.Log("http " + ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery + " -> " + status + (type.StartsWith("application/json") ? " " + text : ""));
        byte[] bytes = new UTF8Encoding(false).GetBytes(text);
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = type;
        ctx.Response.ContentLength64 = bytes.Length;
        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        ctx.Response.Close();
    }

    static string NoticeFile(string name)
    {
        return Path.Combine(Program.Root, "stubs", "GameServer", "notice", Path.GetFileName(name));
    }

    /// <summary>The notice xml with its row 2 (the scrolling notice) replaced by the typed text, if any.</summary>
    static string WithScrollText(string xml)
    {
        if (ScrollText == null) return xml;
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNode root = doc.SelectSingleNode("Config");
        while (root.ChildNodes.Count < 3) root.AppendChild(doc.CreateElement("Notice"));
        ((XmlElement)root.ChildNodes[2]).SetAttribute("Text", ScrollText);
        return doc.OuterXml;
    }

    static string Reply(object data)
    {
        return "{\"type\":\"" + data.GetType().Name + "\",\"data\":" + JsonMapper.ToJson(data) + "}";
    }

    static string Error(uint code)
    {
        return Reply(new RetErrorMsg { RetCode = code });
    }

    static string Answer(string server, NameValueCollection form)
    {
        Dictionary<ulong, Account> store = _stores[server];
        int msg;
        ulong id;
        int.TryParse(form["msg"], out msg);
        ulong.TryParse(form["a0"], out id);
        Account acc;
        store.TryGetValue(id, out acc);
        switch ((MsgType)msg)
        {
            case MsgType.Login:
                return Reply(Login(server, store, acc, form["a1"] ?? "", form["a2"] ?? ""));
            case MsgType.DetailInfo:
                return acc == null ? Error(2) : Reply(DetailInfo(acc));
            case MsgType.MatchList:
                return acc == null ? Error(2) : Reply(MatchList(acc));
            case MsgType.SetIcon:
                uint icon;
                if (acc == null || !uint.TryParse(form["a1"], out icon)) return Error(2);
                acc.Icon = icon;
                Program.Log(server + " account " + acc.Id + " icon " + icon);
                return Error(0);
        }
        return Error(1);
    }

    /// <summary>The same id and account for a known player (id and, when given, account agree); a new one otherwise.</summary>
    static RetLoginMsg Login(string server, Dictionary<ulong, Account> store, Account acc, string name, string password)
    {
        if (acc != null && name.Length > 0 && acc.Name != name) acc = null;
        if (acc == null && name.Length > 0)
        {
            foreach (Account a in store.Values)
            {
                if (a.Name == name && a.Password == password) acc = a;
            }
        }
        if (acc == null)
        {
            acc = new Account { Id = ++_lastId, Server = server, Password = password };
            acc.Name = name.Length > 0 && !Taken(store, name) ? name : server + "_player" + acc.Id;
            store.Add(acc.Id, acc);
            Program.Log(server + " new account " + acc.Id + " " + acc.Name);
        }
        else
        {
            Program.Log(server + " login " + acc.Id + " " + acc.Name);
        }
        return new RetLoginMsg { Id = acc.Id, Account = acc.Name };
    }

    static bool Taken(Dictionary<ulong, Account> store, string name)
    {
        foreach (Account a in store.Values)
        {
            if (a.Name == name) return true;
        }
        return false;
    }

    /// <summary>Stars: finishes in the first three places; wins: first places.</summary>
    static RetDetailInfo DetailInfo(Account acc)
    {
        RetDetailInfo info = new RetDetailInfo { Icon = acc.Icon, Location = acc.Location };
        foreach (EndPlayer r in acc.Results)
        {
            info.PlayNum++;
            if (r.Rank == 1) info.FirstNum++;
            if (r.Rank <= 3) info.StarNum++;
            info.Money += r.Money;
            info.KillNum += r.KillNum;
            info.DeadNum += r.DeadNum;
        }
        return info;
    }

    static RetMatchList MatchList(Account acc)
    {
        RetMatchList list = new RetMatchList();
        foreach (EndPlayer r in acc.Results)
        {
            list.Datas.Add(new RetMatchList.MatchData { NickName = r.Name, Rank = r.Rank, KillNum = r.KillNum, Money = r.Money, DeadNum = r.DeadNum });
        }
        return list;
    }
}
