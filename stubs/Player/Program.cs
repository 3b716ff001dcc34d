// Stand-in for the Unity player: loads the first scene, runs frames at the target frame rate and plays the
// commands read from standard input, one a line, in place of the touch screen and the keyboard.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
    const string Usage = "usage: click NAME | type NAME TEXT | key KEYCODE [down|up] | wait SECONDS | show [NAME] | quit";

    static readonly ConcurrentQueue<string> commands = new ConcurrentQueue<string>();
    static volatile bool inputEnded;
    static readonly List<KeyCode> keysToRelease = new List<KeyCode>();
    static bool quit;
    static double waitUntil;

    public static int Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;

        string assets = null;
        string data = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--assets" && i + 1 < args.Length)
                assets = args[++i];
            else if (args[i] == "--data" && i + 1 < args.Length)
                data = args[++i];
            else
            {
                Console.Error.WriteLine("usage: Player [--assets ASSETS_DIR] [--data DATA_DIR]");
                return 2;
            }
        }
        if (assets == null)
            assets = FindAssets(Directory.GetCurrentDirectory()) ?? FindAssets(AppContext.BaseDirectory);
        if (assets == null)
        {
            Console.Error.WriteLine("no Assets folder found above " + Directory.GetCurrentDirectory() + "; give --assets DIR");
            return 1;
        }
        assets = Path.GetFullPath(assets);
        if (data == null)
            data = Path.Combine(Path.GetDirectoryName(assets), "data", "player1");
        data = Path.GetFullPath(data);
        Directory.CreateDirectory(data);

        Host.Init(assets, data);
        // The scene is chosen by name here, where a Unity player starts with the first scene of
        // its build list.
        Host.LoadScene("Start");

        Thread reader = new Thread(ReadInput);
        reader.IsBackground = true;
        reader.Start();

        Stopwatch clock = Stopwatch.StartNew();
        double last = clock.Elapsed.TotalSeconds;
        while (!quit && !Host.QuitRequested)
        {
            // One command between two frames, unless a wait is running.
            if (last >= waitUntil)
            {
                string line;
                // The player stops once standard input is closed and every queued command has run,
                // where a real player keeps running without input.
                if (commands.TryDequeue(out line))
                    Run(line, last);
                else if (inputEnded && commands.IsEmpty)
                    break;
                if (quit)
                    break;
            }

            // A targetFrameRate of zero or less paces frames at 30 per second here, where Unity's
            // standalone player leaves the rate uncapped apart from vertical sync.
            int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
            double sleep = last + 1.0 / fps - clock.Elapsed.TotalSeconds;
            if (sleep > 0)
                Thread.Sleep(TimeSpan.FromSeconds(sleep));
            double now = clock.Elapsed.TotalSeconds;
            Host.Frame((float)(now - last));
            last = now;

            // A key pressed for one frame goes up in the next.
            foreach (KeyCode key in keysToRelease)
                Host.SetKey(key, false);
            keysToRelease.Clear();
        }
        PlayerPrefs.Save();
        return 0;
    }

    static void ReadInput()
    {
        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
                commands.Enqueue(line.Trim());
        }
        inputEnded = true;
    }

    static string FindAssets(string start)
    {
        for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
        {
            string assets = Path.Combine(dir.FullName, "Assets");
            if (Directory.Exists(assets))
                return assets;
        }
        return null;
    }

    static void Run(string line, double now)
    {
        Console.WriteLine(">> " + line);
        string[] parts = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        try
        {
            switch (parts[0])
            {
                case "click":
                    if (arg.Length == 0)
                        Console.WriteLine(Usage);
                    else
                        Click(arg);
                    break;
                case "type":
                    string[] nameText = arg.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
                    if (nameText.Length == 0)
                        Console.WriteLine(Usage);
                    else
                        TypeText(nameText[0], nameText.Length > 1 ? nameText[1] : string.Empty);
                    break;
                case "key":
                    Key(arg);
                    break;
                case "wait":
                    float seconds;
                    if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                        waitUntil = now + seconds;
                    else
                        Console.WriteLine(Usage);
                    break;
                case "show":
                    Show(arg);
                    break;
                case "quit":
                    quit = true;
                    break;
                default:
                    Console.WriteLine(Usage);
                    break;
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    // NGUI click on the active object of that name, else the IMGUI button whose caption begins with it.
    static void Click(string name)
    {
        GameObject go = Find(name);
        if (go != null)
        {
            // The OnClick message goes straight to the named object, so no collider, raycast or
            // covering widget decides what is hit as for a real NGUI touch, and no OnPress comes
            // before it.
            UICamera.Notify(go, "OnClick", null);
            return;
        }
        foreach (string caption in Host.GuiCaptions)
        {
            if (caption != null && caption.StartsWith(name, StringComparison.Ordinal))
            {
                Host.ClickGui(name);
                return;
            }
        }
        Console.WriteLine("nothing to click named " + name);
    }

    static void TypeText(string name, string text)
    {
        GameObject go = Find(name);
        UIInput input = go != null ? go.GetComponent<UIInput>() : null;
        UIPopupList popup = go != null ? go.GetComponent<UIPopupList>() : null;
        if (input != null)
            input.value = text;
        else if (popup != null)
            popup.value = text;
        else
            Console.WriteLine("no UIInput or UIPopupList on an active object named " + name);
    }

    static void Key(string arg)
    {
        string[] words = arg.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        KeyCode key;
        if (words.Length == 0 || words.Length > 2 || !ParseKey(words[0], out key))
        {
            Console.WriteLine(Usage);
            return;
        }
        if (words.Length == 1)
        {
            Host.SetKey(key, true);
            keysToRelease.Add(key);
        }
        else if (words[1] == "down" || words[1] == "up")
            Host.SetKey(key, words[1] == "down");
        else
            Console.WriteLine(Usage);
    }

    static bool ParseKey(string word, out KeyCode key)
    {
        if (word.Length == 1 && char.IsDigit(word[0]))
            word = "Alpha" + word;
        int number;
        if (int.TryParse(word, out number))
        {
            key = KeyCode.None;
            return false;
        }
        return Enum.TryParse(word, true, out key);
    }

    // The active objects whose name (or path ending, for A/B) is the given one, in the order show lists them:
    // NAME#N is the Nth of them, counted from 1; NAME alone the last, since the panel shown last lies on top,
    // as the touch would reach it.
    static GameObject Find(string name)
    {
        int n = 0;
        int hash = name.LastIndexOf('#');
        if (hash > 0)
        {
            if (!int.TryParse(name.Substring(hash + 1), NumberStyles.None, CultureInfo.InvariantCulture, out n) || n == 0)
                return null;
            name = name.Substring(0, hash);
        }
        List<GameObject> found = new List<GameObject>();
        foreach (GameObject root in Host.Roots())
            Find(root.transform, root.name, name, found);
        if (n == 0)
            return found.Count > 0 ? found[found.Count - 1] : null;
        return n <= found.Count ? found[n - 1] : null;
    }

    static void Find(Transform t, string path, string name, List<GameObject> found)
    {
        if (!t.gameObject.activeSelf)
            return;
        if (t.name == name || path.EndsWith("/" + name, StringComparison.Ordinal))
            found.Add(t.gameObject);
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            Find(child, path + "/" + child.name, name, found);
        }
    }

    static void Show(string name)
    {
        StringBuilder sb = new StringBuilder();
        if (name.Length > 0)
        {
            GameObject go = Find(name);
            if (go == null)
            {
                Console.WriteLine("no active object named " + name);
                return;
            }
            Show(go.transform, 0, sb);
        }
        else
        {
            foreach (GameObject root in Host.Roots())
                Show(root.transform, 0, sb);
            // What the IMGUI overlay drew in the last frame (its buttons are clicked by caption).
            foreach (string caption in Host.GuiCaptions)
                sb.Append("GUI \"").Append(OneLine(caption)).Append("\"\n");
        }
        Console.Write(sb.ToString());
    }

    static void Show(Transform t, int depth, StringBuilder sb)
    {
        GameObject go = t.gameObject;
        if (!go.activeSelf)
            return;
        Vector3 p = t.position;
        sb.Append(' ', depth * 2).Append(go.name)
            .Append(string.Format(CultureInfo.InvariantCulture, " ({0}, {1}, {2})", Round(p.x), Round(p.y), Round(p.z)));
        UILabel label = go.GetComponent<UILabel>();
        if (label != null)
            sb.Append(" label=\"").Append(OneLine(label.text)).Append('"');
        UIInput input = go.GetComponent<UIInput>();
        if (input != null)
            sb.Append(" input=\"").Append(OneLine(input.value)).Append('"');
        UIPopupList popup = go.GetComponent<UIPopupList>();
        if (popup != null)
            sb.Append(" popup=\"").Append(OneLine(popup.value)).Append('"');
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null)
            sb.Append(" sprite=").Append(sprite.spriteName);
        UITexture texture = go.GetComponent<UITexture>();
        if (texture != null)
            sb.Append(" texture=").Append(texture.mainTexture != null ? texture.mainTexture.name : "none");
        sb.Append('\n');
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), depth + 1, sb);
    }

    static double Round(float v)
    {
        return Math.Round(v, 2) + 0.0; // + 0.0 turns -0 into 0
    }

    static string OneLine(string text)
    {
        return text == null ? string.Empty : text.Replace("\r", "").Replace("\n", "\\n");
    }
}
