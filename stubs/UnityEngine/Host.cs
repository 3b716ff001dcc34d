// The host's handle on the engine stand-in (what the Unity player does): paths, scene loading,
// running frames, input feed and the IMGUI click, for stubs/Player and the tests.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Sets the Application paths, loads PlayerPrefs from dataDir and resets the world.</summary>
        public static void Init(string assetsDir, string dataDir)
        {
            World.Reset();
            Debug.s_MainThread = System.Environment.CurrentManagedThreadId;
            Application.dataPath = Path.GetFullPath(assetsDir).Replace('\\', '/').TrimEnd('/');
            Application.streamingAssetsPath = Application.dataPath + "/StreamingAssets";
            Application.persistentDataPath = Path.GetFullPath(dataDir).Replace('\\', '/').TrimEnd('/');
            Application.s_Quit = false;
            Application.s_LogCallback = null;
            Time.Reset();
            Input.Reset();
            GUI.s_Captions = new List<string>();
            GUI.s_ClickPrefix = null;
            Resources.ClearCache();
            PlayerPrefs.Load();
        }

        /// <summary>Builds Assets/Scenes/&lt;name&gt;.xml now, like Application.LoadLevel.</summary>
        public static void LoadScene(string name) { World.LoadLevelNow(name); }

        public static void Frame(float deltaTime) { World.Frame(deltaTime); }

        /// <summary>True while a coroutine waits on a WWW, whose reply comes in real time rather than by frames.</summary>
        public static bool AwaitsWWW { get { return World.coroutines.Exists(c => !c.m_Done && c.m_Wait is WWW); } }

        public static bool QuitRequested { get { return Application.s_Quit; } }

        public static List<GameObject> Roots() { return new List<GameObject>(World.roots); }

        public static void SetKey(KeyCode key, bool down) { Input.Feed(key, down); }

        public static void ClickGui(string captionPrefix) { GUI.s_ClickPrefix = captionPrefix; }

        public static List<string> GuiCaptions { get { return GUI.s_Captions; } }
    }
}
