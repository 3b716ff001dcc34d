/*
 * Records messages Unity logs into a table keyed by type and text, counting repeats, and draws a
 * button showing MainEntry.FPSStr and the frame time that toggles a scrollable, color-coded list
 * of the entries. Start turns the Debuger flag on and registers HandleLog only when the tool is
 * enabled; OnGUI calls Start each frame, so setup happens lazily, once. HandleLog saves each
 * newest entry to PlayerPrefs, and the next Start loads it back as a warning entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameLogTool : MonoBehaviour
{
    public bool EnabelTool = true;

    private Dictionary<string, LogInfo> LogDic;

    public class LogInfo
    {
        public LogType type = LogType.Log;
        public string Text = string.Empty;
        public int Count = 1;

        public LogInfo()
        {
        }

        public LogInfo(string text,LogType typ)
        {
            this.Text = text;
            this.type = typ;
        }
    }

    private Vector2 scrollPosition;
    private bool inited = false;

    private void Awake()
    {
        Debuger.EnableLog = false;
    }
    void Start()
    {
        if (!EnabelTool)
        {
            return;
        }
        // OnGUI calls Start every frame, so this guard keeps the handler from being registered
        // again and the table from being recreated.
        if(!inited)
        {
            Debuger.EnableLog = true;
            LogDic = new Dictionary<string, LogInfo>();
            Application.RegisterLogCallback(HandleLog);
            inited = true;
            var result = PlayerPrefs.GetString("LastDebug", string.Empty);
            LogDic.Add(result, new LogInfo(result, LogType.Warning));
        }

    }

    private bool show = false;
	private string _strAllShow = string.Empty;

    void OnGUI()
    {
        if (!EnabelTool)
        {
            return;
        }
        Start();
        if (show)
        {
            ProcessLog();
        }

		string deltaTime = string.Format("{0:F2}", Time.deltaTime);
        _strAllShow = MainEntry.FPSStr + "/" + deltaTime;
        if (GUI.Button(new Rect(0, 0, Screen.width * 0.1f, Screen.height * 0.1f), _strAllShow))
        {
            show = !show;
        }
    }

    void HandleLog(string logString, string stackTrace, LogType type)
    {
        // This is checked before adding, so the table is emptied once it holds 201 entries.
        if (LogDic.Count > 200)
        {
            LogDic.Clear();
        }
        string log = "{0}:{1}";
        // Only LogType.Error appends the stack trace, so the same error from different call sites
        // counts as separate entries.
        if (type == LogType.Error)
        {
            log = string.Format(log, type, logString + '\n' + stackTrace);
        }
        else
        {
            log = string.Format(log, type, logString);
        }
        PlayerPrefs.SetString("LastDebug", "Last" + log);
        // A repeated key only raises Count; for example, three "hi" logs give one "Log:hi" entry
        // with Count=3.
        if (LogDic.ContainsKey(log))
        {
            LogDic[log].Count++;
        }
        else
        {
            LogDic.Add(log, new LogInfo(log, type));
        }
        CheckLog();
    }

    void ProcessLog()
    {
        GUILayout.BeginArea(new Rect(0, 0, Screen.width * 0.5f, Screen.height));
        scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(Screen.width * 0.5f), GUILayout.Height(Screen.height));

        Dictionary<string, LogInfo>.Enumerator enu = LogDic.GetEnumerator();
        while (enu.MoveNext())
        {
            KeyValuePair<string, LogInfo> pair = enu.Current;
            // contentColor persists between labels, so each case sets it before the shared Count
            // label; errors and exceptions also get a label with the stored text.
            switch (pair.Value.type)
            {
                case LogType.Log:
                    GUI.contentColor = Color.white;
                    break;
                case LogType.Warning:
                    GUI.contentColor = Color.yellow;
                    break;
                case LogType.Error: case LogType.Exception:
                    GUI.contentColor = Color.red;
                    GUILayout.Label(pair.Key + "---Text---" + pair.Value.Text);
                    break;
                default:
                    GUI.contentColor = Color.white;
                    break;
            }
            GUILayout.Label(pair.Key + "--- Count=" + pair.Value.Count);
        }
        if (GUILayout.Button("清除"))
        {
            CleanLog();
        }
        GUILayout.EndScrollView();
        GUILayout.EndArea();
    }

    void CheckLog()
    {

    }

    void CleanLog()
    {
        LogDic.Clear();
    }
}
