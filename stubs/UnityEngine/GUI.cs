// Stand-in for Unity's immediate mode GUI (GUI, GUILayout) used by the debug overlay: nothing is
// drawn; the captions of the buttons and labels of each OnGUI pass are recorded (Host.GuiCaptions),
// and in the next OnGUI pass the first button whose caption starts with Host.ClickGui's prefix returns true.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
        internal readonly float m_Value;
        internal GUILayoutOption(float value) { m_Value = value; }
    }

    public static class GUI
    {
        internal static List<string> s_Captions = new List<string>();
        private static List<string> s_Drawing = new List<string>();
        internal static string s_ClickPrefix;

        public static Color contentColor { get; set; } = Color.white;

        internal static void BeginFrame() { s_Drawing = new List<string>(); }
        internal static void EndFrame() { s_Captions = s_Drawing; s_ClickPrefix = null; }

        internal static void AddLabel(string text) { s_Drawing.Add(text ?? ""); }
        internal static bool AddButton(string text)
        {
            text = text ?? "";
            s_Drawing.Add(text);
            if (s_ClickPrefix == null || !text.StartsWith(s_ClickPrefix)) return false;
            s_ClickPrefix = null;
            return true;
        }

        public static bool Button(Rect position, string text) { return AddButton(text); }
    }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(width); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(height); }

        public static void Label(string text, params GUILayoutOption[] options) { GUI.AddLabel(text); }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.AddButton(text); }

        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
    }
}
