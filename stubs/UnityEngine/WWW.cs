// Stand-in for UnityEngine.WWW, WWWForm, AssetBundle and AssetBundleRequest.
// URLs: file://<path>; jar:file://<dataPath>!/assets/<rel> read from <streamingAssetsPath>/<rel>;
// http(s):// through System.Net.Http (async; POST when post data or a form is given; non-2xx sets error).
// A null or unknown URL sets error. Bundles are the placeholder XML of Placeholder.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private readonly string m_Url;
        private volatile bool m_Done;
        private string m_Error;
        private byte[] m_Bytes;
        private AssetBundle m_Bundle;
        private bool m_BundleRead;

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form.data) { }

        /// <summary>POSTs postData (as application/x-www-form-urlencoded) when given.</summary>
        public WWW(string url, byte[] postData)
        {
            m_Url = url;
            if (string.IsNullOrEmpty(url)) { Finish(null, "Malformed URL: empty"); return; }
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                Task.Run(() => Fetch(url, postData));
                return;
            }
            string path = LocalPath(url);
            if (path == null) Finish(null, "Unsupported URL: " + url);
            else if (!File.Exists(path)) Finish(null, "Couldn't open file " + path);
            else
            {
                try { Finish(File.ReadAllBytes(path), null); }
                catch (Exception e) { Finish(null, e.Message); }
            }
        }

        /// <summary>The local file of a file:// or jar:file://…!/assets/ URL, else null.</summary>
        private static string LocalPath(string url)
        {
            if (url.StartsWith("jar:file://", StringComparison.OrdinalIgnoreCase))
            {
                int i = url.IndexOf("!/assets/", StringComparison.Ordinal);
                return i < 0 ? null : Application.streamingAssetsPath + "/" + url.Substring(i + "!/assets/".Length);
            }
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string p = url.Substring("file://".Length);
                if (p.Length > 2 && p[0] == '/' && p[2] == ':') p = p.Substring(1);   // file:///C:/…
                return p;
            }
            return null;
        }

        private async Task Fetch(string url, byte[] postData)
        {
            try
            {
                HttpRequestMessage req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
                if (postData != null)
                {
                    req.Content = new ByteArrayContent(postData);
                    req.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                }
                using (HttpResponseMessage resp = await s_Http.SendAsync(req).ConfigureAwait(false))
                {
                    byte[] body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    Finish(body, resp.IsSuccessStatusCode ? null : (int)resp.StatusCode + " " + resp.ReasonPhrase);
                }
            }
            catch (Exception e) { Finish(null, e.InnerException?.Message ?? e.Message); }
        }

        private void Finish(byte[] bytes, string error)
        {
            m_Bytes = bytes ?? new byte[0];
            m_Error = error;
            m_Done = true;
        }

        public string url { get { return m_Url; } }
        public bool isDone { get { return m_Done; } }
        public string error { get { return m_Done ? m_Error : null; } }
        public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
        public string text { get { return m_Done ? DecodeText(m_Bytes) : ""; } }

        /// <summary>The bundle read from the bytes, or null on error or when they are not a placeholder bundle.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (!m_Done || m_Error != null) return null;
                if (!m_BundleRead)
                {
                    m_BundleRead = true;
                    m_Bundle = Placeholder.LoadBundle(m_Bytes);
                    if (m_Bundle == null) Debug.LogError("The AssetBundle '" + m_Url + "' can't be loaded: not a bundle");
                    else m_Bundle.name = Path.GetFileNameWithoutExtension(m_Url);
                }
                return m_Bundle;
            }
        }

        /// <summary>UTF-8 text without a byte order mark.</summary>
        internal static string DecodeText(byte[] b)
        {
            if (b == null) return "";
            int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
            return new UTF8Encoding(false).GetString(b, skip, b.Length - skip);
        }
    }

    /// <summary>Fields sent as application/x-www-form-urlencoded.</summary>
    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        /// <summary>
        /// Fields are always URL-encoded here, with no multipart body as Unity's WWWForm builds for
        /// binary data, and Uri.EscapeDataString writes a space as %20 where Unity's own escaping
        /// writes +.
        /// </summary>
        public byte[] data
        {
            get
            {
                return Encoding.UTF8.GetBytes(string.Join("&", m_Fields.Select(kv => Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value))));
            }
        }
    }

    public class AssetBundle : Object
    {
        internal readonly List<KeyValuePair<string, Object>> m_Assets = new List<KeyValuePair<string, Object>>();
        internal Object m_Main;

        public Object mainAsset { get { return m_Main; } }

        public bool Contains(string name) { return m_Assets.Any(kv => string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase)); }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
        /// <summary>The asset of that name (case-insensitive) and type; a prefab gives its component for a component type.</summary>
        public Object LoadAsset(string name, Type type)
        {
            foreach (KeyValuePair<string, Object> kv in m_Assets)
            {
                if (!string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase)) continue;
                if (type.IsInstanceOfType(kv.Value)) return kv.Value;
                if (kv.Value is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            }
            return null;
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            // The request is already done when it is returned, unlike Unity's LoadAssetAsync,
            // which finishes the load over later frames.
            return new AssetBundleRequest { m_Asset = LoadAsset(name, type), m_IsDone = true };
        }

        /// <summary>Releases the bundle; with true its loaded assets are destroyed too.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (KeyValuePair<string, Object> kv in m_Assets) Object.DestroyImmediate(kv.Value);
            m_Destroyed = true;
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset { get { return m_Asset; } }
    }
}
