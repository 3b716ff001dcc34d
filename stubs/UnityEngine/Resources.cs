// Stand-in for UnityEngine.Resources: loads from <Application.dataPath>/Resources, matching each path
// segment case-insensitively and the file name with any extension; null when missing.
// An .xml file whose root is <GameObject> is a prefab (an asset: not live, see Placeholder.cs);
// TextAsset gets the file's text; other asset types (AudioClip, Texture ...) a blank instance named after the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        internal static void ClearCache() { s_Cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            foreach (string file in FindFiles(path))
            {
                Object asset = LoadFile(file, systemTypeInstance);
                if (asset != null) return asset;
            }
            return null;
        }

        /// <summary>Files matching the path: folders by name, the last segment by name without extension.</summary>
        private static IEnumerable<string> FindFiles(string path)
        {
            string dir = Path.Combine(Application.dataPath, "Resources");
            string[] parts = path.Replace('\\', '/').Trim('/').Split('/');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                if (!Directory.Exists(dir)) return new string[0];
                dir = Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase));
                if (dir == null) return new string[0];
            }
            if (!Directory.Exists(dir)) return new string[0];
            string last = parts[parts.Length - 1];
            // A path that names the file with its extension also matches in this stub, unlike
            // Unity, where a path must leave the extension out or nothing is found.
            return Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase) &&
                (string.Equals(Path.GetFileNameWithoutExtension(f), last, StringComparison.OrdinalIgnoreCase) ||
                 string.Equals(Path.GetFileName(f), last, StringComparison.OrdinalIgnoreCase))).OrderBy(f => f, StringComparer.Ordinal);
        }

        private static Object LoadFile(string file, Type type)
        {
            bool wantsPrefab = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (wantsPrefab)
            {
                GameObject prefab = Cached(file, typeof(GameObject), () => Placeholder.TryLoadPrefab(file));
                if (prefab != null) return type == typeof(Object) || type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
                if (type != typeof(Object)) return null;
            }
            string name = Path.GetFileNameWithoutExtension(file);
            if (type == typeof(Object) || type == typeof(TextAsset))
                return Cached(file, typeof(TextAsset), () => new TextAsset { name = name, m_Bytes = File.ReadAllBytes(file) });
            if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract) return null;
            return Cached(file, type, () => { Object o = (Object)Activator.CreateInstance(type, true); o.name = name; return o; });
        }

        private static T Cached<T>(string file, Type type, Func<T> load) where T : Object
        {
            string key = file + "|" + type.FullName;
            if (s_Cache.TryGetValue(key, out Object cached) && cached != null) return (T)cached;
            T asset = load();
            if (asset != null) s_Cache[key] = asset;
            return asset;
        }
    }
}
