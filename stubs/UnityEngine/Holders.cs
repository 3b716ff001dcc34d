// Stand-ins for Unity's rendering, animation and audio components and assets: plain holders of
// what is set on them, so the game's logic runs; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal byte[] m_Bytes = new byte[0];
        public string text { get { return WWW.DecodeText(m_Bytes); } }
        public override string ToString() { return text; }
    }

    public class ScriptableObject : Object { }

    /// <summary>
    /// Find never gives null here, while Unity's Shader.Find gives null for a shader it does not
    /// have.
    /// </summary>
    public class Shader : Object
    {
        /// <summary>Always found: a shader holding the name asked for.</summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Texture : Object
    {
        public int width { get; set; } = 256;
        public int height { get; set; } = 256;
    }

    public class Texture2D : Texture { }

    public class RenderTexture : Texture
    {
        public int depth;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public bool Create() { return true; }
    }

    public static class Graphics
    {
        public static RenderTexture activeRenderTarget;
        public static void SetRenderTarget(RenderTexture rt) { activeRenderTarget = rt; }
    }

    public class LightmapData
    {
        public Texture2D lightmapFar;
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps = new LightmapData[0];
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();

        public Shader shader;
        public Material() { }
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        internal Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (KeyValuePair<string, object> kv in source.m_Props) m_Props[kv.Key] = kv.Value;
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return Get("_MainTex_ST_Offset", Vector2.zero); } set { m_Props["_MainTex_ST_Offset"] = value; } }
        public Vector2 mainTextureScale { get { return Get("_MainTex_ST_Scale", new Vector2(1f, 1f)); } set { m_Props["_MainTex_ST_Scale"] = value; } }

        private T Get<T>(string key, T fallback) { return m_Props.TryGetValue(key, out object v) && v is T t ? t : fallback; }
        public void SetColor(string propertyName, Color value) { m_Props[propertyName] = value; }
        private Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
        public void SetFloat(string propertyName, float value) { m_Props[propertyName] = value; }
        public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
        public void SetTexture(string propertyName, Texture value) { m_Props[propertyName] = value; }
        private Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
    }

    public class Mesh : Object
    {
        /// <summary>
        /// These arrays are handed out and stored as they are. Unity's vertices, colors, uv and
        /// triangles getters return copies, and its setters copy in.
        /// </summary>
        public Vector3[] vertices = new Vector3[0];
        public Color[] colors = new Color[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public int subMeshCount = 1;

        public Bounds bounds
        {
            get
            {
                if (vertices.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
                Vector3 lo = vertices[0], hi = vertices[0];
                foreach (Vector3 v in vertices)
                {
                    lo = new Vector3(Math.Min(lo.x, v.x), Math.Min(lo.y, v.y), Math.Min(lo.z, v.z));
                    hi = new Vector3(Math.Max(hi.x, v.x), Math.Max(hi.y, v.y), Math.Max(hi.z, v.z));
                }
                return new Bounds((lo + hi) * 0.5f, hi - lo);
            }
        }

        public void Clear() { vertices = new Vector3[0]; colors = new Color[0]; uv = new Vector2[0]; triangles = new int[0]; }

        /// <summary>Appends the vertices and triangles of the given meshes (sub meshes kept apart unless merged; no matrices).</summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            // Only vertices and triangles are combined; colors, uv, subMeshIndex and useMatrices
            // are ignored. Unity also merges the other vertex data and applies each instance's
            // transform when useMatrices is true.
            List<Vector3> v = new List<Vector3>(vertices);
            List<int> t = new List<int>(triangles);
            foreach (CombineInstance ci in combine)
            {
                if (ci.mesh == null) continue;
                int offset = v.Count;
                v.AddRange(ci.mesh.vertices);
                foreach (int i in ci.mesh.triangles) t.Add(i + offset);
            }
            vertices = v.ToArray();
            triangles = t.ToArray();
            subMeshCount = mergeSubMeshes ? 1 : Math.Max(1, combine.Length);
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        /// <summary>
        /// The getter gives the shared mesh itself, while Unity's mesh getter makes and assigns a
        /// copy of a shared mesh on first use.
        /// </summary>
        public Mesh mesh
        {
            get { return sharedMesh ?? (sharedMesh = new Mesh { name = name }); }
            set { sharedMesh = value; }
        }
    }

    /// <summary>material, as in Unity, gives this renderer's own copy of the shared material (made on first use).</summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        private Material m_Own;

        public Material sharedMaterial
        {
            get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
            set { sharedMaterials = new Material[] { value }; }
        }
        public Material material
        {
            get
            {
                Material m = sharedMaterial;
                if (m == null || !ReferenceEquals(m, m_Own))
                {
                    m_Own = m == null ? new Material(Shader.Find("Standard")) : new Material(m) { name = m.name + " (Instance)" };
                    sharedMaterial = m_Own;
                }
                return m_Own;
            }
            set { sharedMaterial = value; }
        }
        /// <summary>
        /// The shared array itself is returned, while Unity's materials getter gives instantiated
        /// copies, as material does.
        /// </summary>
        public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value ?? new Material[0]; } }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform[] bones = new Transform[0];
        public Transform rootBone;
    }

    public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2, DeferredShading = 3 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float farClipPlane = 1000f;
        public int cullingMask = -1;
        public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
        public RenderTexture targetTexture;

        /// <summary>The first enabled camera tagged "MainCamera" on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in World.LiveObjects())
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }
    }

    public class Light : Behaviour
    {
        public int cullingMask = -1;
    }

    /// <summary>Records the state asked for (Play/CrossFade) and the parameters set, for tests to read.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
        public string currentState = "";
        public float speed = 1f;
        public float playbackTime;

        public void Play(string stateName) { currentState = stateName; playbackTime = 0f; }
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName); }
        public void Update(float deltaTime) { playbackTime += deltaTime * speed; }

        public void SetInteger(string name, int value) { m_Params[name] = value; }
        public int GetInteger(string name) { return m_Params.TryGetValue(name, out object v) && v is int i ? i : 0; }
        public void SetFloat(string name, float value) { m_Params[name] = value; }
        public float GetFloat(string name) { return m_Params.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public void SetBool(string name, bool value) { m_Params[name] = value; }
        public bool GetBool(string name) { return m_Params.TryGetValue(name, out object v) && v is bool b && b; }
        /// <summary>
        /// A trigger stays true until it is set again, while in Unity a trigger is reset when a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) { m_Params[name] = true; }
    }

    public class AudioClip : Object
    {
        public AudioClip() { }
    }

    /// <summary>isPlaying is true from Play until Stop; PlayOneShot only records the clip.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public AudioClip lastOneShot;
        private bool m_Playing;

        public bool isPlaying { get { return m_Playing; } }
        /// <summary>
        /// isPlaying stays true until Stop, even after a non-looping clip would end, whereas in
        /// Unity it turns false when playback ends.
        /// </summary>
        public void Play() { m_Playing = clip != null; }
        public void Stop() { m_Playing = false; }
        public void PlayOneShot(AudioClip c) { lastOneShot = c; }
    }
}
