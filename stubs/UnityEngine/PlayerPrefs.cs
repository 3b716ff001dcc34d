// Stand-in for UnityEngine.PlayerPrefs: in memory, loaded from <persistentDataPath>/PlayerPrefs.txt and
// written back on Save and on every Set (so a killed player keeps its data).
// File: one entry a line, "<i|f|s>\t<key>\t<value>", with \\, \t and \n escaped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Load()
        {
            lock (s_Values)
            {
                s_Values.Clear();
                // With an empty Application.persistentDataPath, Load keeps no values and Save
                // writes nothing, so values last only while the process runs; Unity's PlayerPrefs
                // keep their own store, such as the registry on Windows, apart from that path.
                if (string.IsNullOrEmpty(Application.persistentDataPath) || !File.Exists(FilePath)) return;
                foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                {
                    string[] p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string key = Unescape(p[1]), v = Unescape(p[2]);
                    if (p[0] == "i") s_Values[key] = int.Parse(v, CultureInfo.InvariantCulture);
                    else if (p[0] == "f") s_Values[key] = float.Parse(v, CultureInfo.InvariantCulture);
                    else s_Values[key] = v;
                }
            }
        }

        public static void Save()
        {
            lock (s_Values)
            {
                if (string.IsNullOrEmpty(Application.persistentDataPath)) return;
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, object> kv in s_Values)
                {
                    string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                    string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                    sb.Append(t).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
                }
                Directory.CreateDirectory(Application.persistentDataPath);
                string tmp = FilePath + ".tmp";
                File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
                File.Move(tmp, FilePath, true);
            }
        }

        private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Each Set rewrites the whole file while holding the lock, whereas Unity keeps changes in
        /// memory until Save or quit.
        /// </summary>
        private static void Set(string key, object value) { lock (s_Values) { s_Values[key] = value; Save(); } }
        private static object Get(string key) { lock (s_Values) return s_Values.TryGetValue(key, out object v) ? v : null; }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key, int defaultValue) { return Get(key) is int v ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue) { return Get(key) is float v ? v : defaultValue; }
        public static string GetString(string key, string defaultValue) { return Get(key) is string v ? v : defaultValue; }
        public static bool HasKey(string key) { return Get(key) != null; }
    }
}
