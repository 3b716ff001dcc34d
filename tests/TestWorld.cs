// Shared by the tests: the repository's folders and a fresh engine world on the shipped Assets.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestWorld
{
    public static readonly string Repo = FindRepo();
    public static readonly string Assets = Path.Combine(Repo, "Assets");

    static string FindRepo()
    {
        string dir = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "Assets")) || !File.Exists(Path.Combine(dir, "README.md")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        return dir;
    }

    /// <summary>A new world on the shipped Assets with an empty data folder, and the game's statics as
    /// a new process has them.</summary>
    public static void Init()
    {
        ResetStatics();
        string data = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        Host.Init(Assets, data);
    }

    // The game keeps its state in statics; a new process would start with them empty. Singletons
    // and objects of the game or the engine are dropped, collections made anew, plain values kept.
    static void ResetStatics()
    {
        foreach (Type type in typeof(MainEntry).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters)
            {
                continue;
            }
            if (type.BaseType != null && type.BaseType.IsGenericType && type.BaseType.GetGenericTypeDefinition() == typeof(Singleton<>))
            {
                type.BaseType.GetField("sInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            }
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                object value = field.IsInitOnly || field.IsLiteral ? null : field.GetValue(null);
                if (value == null || value is string || value.GetType().IsValueType || value is Array)
                {
                    continue;
                }
                Assembly from = value.GetType().Assembly;
                if (value is Delegate || from == typeof(MainEntry).Assembly || from == typeof(GameObject).Assembly)
                {
                    field.SetValue(null, null);
                }
                else if (value is System.Collections.ICollection)
                {
                    field.SetValue(null, Activator.CreateInstance(value.GetType()));
                }
            }
        }
    }

    /// <summary>Starts the program as the player does: the first scene, then frames until the login panel shows.</summary>
    public static void StartGame()
    {
        Init();
        LoadStart();
    }

    /// <summary>Starts the program again on the same data folder, as the player's next run.</summary>
    public static void Restart()
    {
        PlayerPrefs.Save();
        string data = Application.persistentDataPath;
        ResetStatics();
        Host.Init(Assets, data);
        LoadStart();
    }

    static void LoadStart()
    {
        Host.LoadScene("Start");
        for (int i = 0; i < 100 && GameObject.Find("Button_Land") == null; i++)
        {
            Host.Frame(0.02f);
        }
        // The start's requests (account login, version, notice) are answered in real time: wait for
        // their replies here, so that none lands between two frames of the test.
        Until(() => !Host.AwaitsWWW);
    }

    /// <summary>Frames until the condition holds (HTTP replies come on other threads), at most about 10 s.</summary>
    public static void Until(Func<bool> done)
    {
        for (int i = 0; i < 1000 && !done(); i++)
        {
            System.Threading.Thread.Sleep(5);
            Host.Frame(0.02f);
        }
        Assert.True(done());
    }

    /// <summary>Starts the game and enters the battle that the given login reply describes, as
    /// BallCmdModel.OnLoginResult does when the game server answers; frames until the hero stands.</summary>
    public static Hero EnterBattle(usercmd.MsgLoginResult result)
    {
        StartGame();
        Singleton<BallCmdModel>.Instance.OnLoginResult(result);
        for (int i = 0; i < 300 && (SceneManager.Instance.m_hero == null || !SceneManager.Instance.m_hero.IsLoadFinised); i++)
        {
            Host.Frame(0.02f);
        }
        return SceneManager.Instance.m_hero;
    }

    public static usercmd.MsgPlayer Player(ulong id, string name, int cellX, int cellZ)
    {
        // Map 1: cell (x, z) stands at world (x - 5, 0, 4 - z), in centimetres on the wire.
        return new usercmd.MsgPlayer { id = id, name = name, Carrer = 101, Speed = 300, X = cellX, Z = cellZ, Realposx = (cellX - 5) * 100, Realposz = (4 - cellZ) * 100 };
    }

    /// <summary>Connects the game connection (NetManager.instance) to a listener of the test's and
    /// returns the server's side once connected.</summary>
    public static System.Net.Sockets.Socket ConnectGame()
    {
        System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        NetManager.instance.Connect("127.0.0.1", ((System.Net.IPEndPoint)listener.LocalEndpoint).Port);
        System.Net.Sockets.Socket server = listener.AcceptSocket();
        server.ReceiveTimeout = 5000;
        listener.Stop();
        for (int i = 0; i < 200 && !NetManager.instance.isConnected; i++)
        {
            System.Threading.Thread.Sleep(10);
        }
        Assert.True(NetManager.instance.isConnected);
        return server;
    }

    /// <summary>The text of the UILabel on the active object of that name or path.</summary>
    public static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }

    public static void Click(string name)
    {
        UICamera.Notify(GameObject.Find(name), "OnClick", null);
    }

    public static void Frames(int count, float deltaTime = 0.02f)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame(deltaTime);
        }
    }
}
