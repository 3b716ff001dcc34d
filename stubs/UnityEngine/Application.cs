// Stand-in for UnityEngine.Time, Input, Screen, Application and QualitySettings. Time and Input
// are advanced and fed by Host.Frame / Host.SetKey; Quit only raises Host.QuitRequested.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Time
    {
        private static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        private static float s_TimeScale = 1f;

        public static int frameCount { get; private set; }
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        /// <summary>
        /// Counts from this class's first initialisation, not from player start as in Unity; Reset
        /// leaves it running.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }
        public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = Math.Max(0f, value); } }

        internal static void Advance(float dt)
        {
            frameCount++;
            // Uncapped, unlike Unity, which limits deltaTime to Time.maximumDeltaTime, so a long
            // stall here gives one large step.
            deltaTime = dt * s_TimeScale;
            time += deltaTime;
        }
        internal static void Reset() { frameCount = 0; deltaTime = time = 0f; s_TimeScale = 1f; }
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        private static readonly List<KeyValuePair<KeyCode, bool>> s_Pending = new List<KeyValuePair<KeyCode, bool>>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }

        internal static void Feed(KeyCode key, bool down) { lock (s_Pending) s_Pending.Add(new KeyValuePair<KeyCode, bool>(key, down)); }

        /// <summary>Applies fed key changes; a second change of the same key waits for the next frame.</summary>
        internal static void BeginFrame()
        {
            lock (s_Pending)
            {
                HashSet<KeyCode> changed = new HashSet<KeyCode>();
                int i = 0;
                for (; i < s_Pending.Count; i++)
                {
                    KeyCode key = s_Pending[i].Key;
                    if (!changed.Add(key)) break;
                    if (s_Pending[i].Value) { if (s_Held.Add(key)) s_Down.Add(key); }
                    else if (s_Held.Remove(key)) s_Up.Add(key);
                }
                s_Pending.RemoveRange(0, i);
            }
        }
        internal static void EndFrame() { s_Down.Clear(); s_Up.Clear(); }
        internal static void Reset() { lock (s_Pending) s_Pending.Clear(); s_Held.Clear(); EndFrame(); mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        /// <summary>
        /// Start at 1280 by 720 and change only through the internal setter; Unity reports the
        /// actual window or screen size.
        /// </summary>
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }

    public static class QualitySettings
    {
        public static int antiAliasing { get; set; }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static bool s_Quit;
        internal static LogCallback s_LogCallback;

        public static string dataPath { get; internal set; } = "";
        public static string streamingAssetsPath { get; internal set; } = "";
        public static string persistentDataPath { get; internal set; } = "";
        public static int targetFrameRate { get; set; } = -1;

        public static RuntimePlatform platform
        {
            get
            {
                // Only desktop player values, never editor or mobile ones, unlike Unity, so a
                // check for Android or IPhonePlayer is false here.
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) return RuntimePlatform.WindowsPlayer;
                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX)) return RuntimePlatform.OSXPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }
        /// <summary>
        /// Fixed at local-area access whatever the network state, unlike Unity.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static void Quit() { s_Quit = true; }
        /// <summary>
        /// Only logs, where Unity opens the address with the system's default handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        /// <summary>The level (Assets/Scenes/&lt;name&gt;.xml) is built at the start of the next frame.</summary>
        public static void LoadLevel(string name) { World.RequestLevel(name, null); }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            World.RequestLevel(name, op);
            return op;
        }

        public static void RegisterLogCallback(LogCallback handler) { s_LogCallback = handler; }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadEnter = 271,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279,
        PageUp = 280, PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }
}
