// The engine's run loop behind Host: live objects, life cycle messages (called by reflection, any
// access modifier), the frame order, deferred destruction and level loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly HashSet<GameObject> dontDestroy = new HashSet<GameObject>();
        private static readonly List<Object> s_DestroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static string s_PendingLevel;
        private static AsyncOperation s_PendingOp;
        private static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

        /// <summary>Every live object, roots in order, depth first.</summary>
        internal static List<GameObject> LiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject r in roots.ToArray()) AddTree(r.transform, list);
            return list;
        }
        private static void AddTree(Transform t, List<GameObject> list)
        {
            if (t.gameObject.m_Destroyed) return;
            list.Add(t.gameObject);
            foreach (Transform c in t.m_Children.ToArray()) AddTree(c, list);
        }

        internal static Component NewComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform)) return go.transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            return c;
        }

        // ---- life cycle ------------------------------------------------------------------------------

        /// <summary>Makes an asset-built object part of the running scene (Awake/OnEnable when active).</summary>
        internal static void MakeLive(GameObject go)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.m_Live = true;
            if (go.transform.m_Parent == null) AddRoot(go);
            if (go.activeInHierarchy) Activate(go);
        }

        internal static void Activate(GameObject go)
        {
            if (!go.m_Live || go.m_Destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray()) ActivateComponent(c);
            foreach (Transform child in go.transform.m_Children.ToArray()) Activate(child.gameObject);
        }

        internal static void ActivateComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.m_Destroyed) return;
            if (!mb.m_Awoken) { mb.m_Awoken = true; Call(mb, "Awake"); }
            if (mb.m_Enabled && !mb.m_OnEnabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.m_OnEnabled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                StopCoroutines(mb, c => true);
                if (mb.m_OnEnabled && !mb.gameObject.activeInHierarchy) { mb.m_OnEnabled = false; Call(mb, "OnDisable"); }
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.gameObject.m_Live || !mb.m_Awoken || !mb.gameObject.activeInHierarchy) return;
            if (mb.m_Enabled && !mb.m_OnEnabled) { mb.m_OnEnabled = true; Call(mb, "OnEnable"); }
            else if (!mb.m_Enabled && mb.m_OnEnabled) { mb.m_OnEnabled = false; Call(mb, "OnDisable"); }
        }

        internal static void QueueDestroy(Object obj) { if (!s_DestroyQueue.Contains(obj)) s_DestroyQueue.Add(obj); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                Transform[] tree = go.GetComponentsInChildren<Transform>(true);
                foreach (Transform t in tree)
                    foreach (Component c in t.gameObject.m_Components.ToArray()) EndComponent(c);
                foreach (Transform t in tree)
                {
                    t.gameObject.m_Destroyed = true;
                    foreach (Component c in t.gameObject.m_Components) c.m_Destroyed = true;
                }
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                go.transform.m_Parent = null;
                roots.Remove(go);
                dontDestroy.Remove(go);
            }
            else if (obj is Transform tr) DestroyNow(tr.gameObject);
            else if (obj is Component comp)
            {
                EndComponent(comp);
                comp.m_Destroyed = true;
                comp.gameObject?.m_Components.Remove(comp);
            }
            else obj.m_Destroyed = true;
        }

        private static void EndComponent(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            StopCoroutines(mb, x => true);
            if (mb.m_OnEnabled) { mb.m_OnEnabled = false; Call(mb, "OnDisable"); }
            if (mb.m_Awoken) { mb.m_Awoken = false; Call(mb, "OnDestroy"); }
        }

        // ---- reflection messages ---------------------------------------------------------------------

        private static MethodInfo FindMethod(Type type, string name, int maxParams)
        {
            string key = type.FullName + ":" + name + ":" + maxParams;
            if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= maxParams && !m.IsGenericMethodDefinition) { found = m; break; }
                if (found != null) break;
            }
            s_Methods[key] = found;
            return found;
        }

        private static object Invoke(MonoBehaviour mb, MethodInfo m, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        /// <summary>Calls a life cycle message; an IEnumerator result (e.g. IEnumerator Start) runs as a coroutine.</summary>
        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            if (m == null) return;
            if (Invoke(mb, m, null) is IEnumerator routine) StartCoroutine(mb, routine);
        }

        internal static bool Send(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 1);
            if (m == null) return false;
            if (Invoke(mb, m, value) is IEnumerator routine) StartCoroutine(mb, routine);
            return true;
        }

        // ---- coroutines ------------------------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (owner.gameObject.m_Live && !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine);
            Step(co);
            if (!co.m_Done) coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.m_Owner == owner && match(co)) { co.m_Done = true; coroutines.Remove(co); }
        }

        /// <summary>Runs the coroutine until its next yield (nested IEnumerators run inline).</summary>
        private static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.m_Done = true; return; }
                if (co.m_Done) return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) co.m_Done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.m_Stack.Push(nested); continue; }
                co.m_Wait = y;
                co.m_Frame = Time.frameCount;
                co.m_Until = y is WaitForSeconds w ? Time.time + w.m_Seconds : 0f;
                return;
            }
        }

        private static bool Ready(Coroutine co)
        {
            object y = co.m_Wait;
            if (y is WWW www) return www.isDone;
            if (y is AsyncOperation op) return op.isDone;
            if (y is AssetBundleRequest req) return req.isDone;
            if (y is Coroutine other) return other.m_Done;
            // Any other yield value waits for a later frame and then resumes after Update, whereas
            // Unity resumes a WaitForEndOfFrame at the end of the frame it was yielded in and a
            // WaitForFixedUpdate after the next physics step.
            if (Time.frameCount <= co.m_Frame) return false;
            return !(y is WaitForSeconds) || Time.time >= co.m_Until;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.m_Done) continue;
                GameObject go = co.m_Owner.gameObject;
                if (co.m_Owner.m_Destroyed || go == null || (go.m_Live && !go.activeInHierarchy)) co.m_Done = true;
                else if (Ready(co)) Step(co);
            }
            coroutines.RemoveAll(c => c.m_Done);
        }

        // ---- frame -----------------------------------------------------------------------------------

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in LiveObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_Components)
                        if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        private static bool Runs(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.m_Enabled && mb.m_Awoken && mb.gameObject.activeInHierarchy;
        }

        private static void Pass(List<MonoBehaviour> list, string message)
        {
            foreach (MonoBehaviour mb in list) if (Runs(mb) && mb.m_Started) Call(mb, message);
        }

        internal static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.BeginFrame();
            if (s_PendingLevel != null)
            {
                string level = s_PendingLevel;
                AsyncOperation op = s_PendingOp;
                s_PendingLevel = null; s_PendingOp = null;
                LoadLevelNow(level);
                if (op != null) op.m_IsDone = true;
            }
            List<MonoBehaviour> list = Behaviours();
            foreach (MonoBehaviour mb in list)
                if (Runs(mb) && !mb.m_Started) { mb.m_Started = true; Call(mb, "Start"); }
            // No FixedUpdate is sent in this frame loop, unlike Unity, which calls it on a fixed
            // timestep before Update.
            Pass(list, "Update");
            RunCoroutines();
            Pass(Behaviours(), "LateUpdate");
            GUI.BeginFrame();
            // OnGUI is called once per frame here, while Unity calls it several times a frame,
            // once for each GUI event such as layout and repaint.
            Pass(Behaviours(), "OnGUI");
            GUI.EndFrame();
            while (s_DestroyQueue.Count > 0)
            {
                Object o = s_DestroyQueue[0];
                s_DestroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            Input.EndFrame();
        }

        // ---- levels ----------------------------------------------------------------------------------

        internal static void RequestLevel(string name, AsyncOperation op)
        {
            s_PendingLevel = name;
            s_PendingOp = op;
        }

        internal static void LoadLevelNow(string name)
        {
            // Levels are read from XML files under Scenes in the data path, not from scenes listed
            // in the build settings as in Unity.
            string file = Path.Combine(Application.dataPath, "Scenes", name + ".xml");
            if (!File.Exists(file))
            {
                Debug.LogError("Level '" + name + "' (" + file + ") couldn't be loaded");
                return;
            }
            foreach (GameObject r in roots.ToArray())
                if (!dontDestroy.Contains(r)) DestroyNow(r);
            s_DestroyQueue.RemoveAll(o => o.m_Destroyed);
            foreach (GameObject go in Placeholder.LoadScene(file)) MakeLive(go);
        }

        internal static void Reset()
        {
            foreach (GameObject r in roots.ToArray()) DestroyNow(r);
            roots.Clear();
            dontDestroy.Clear();
            s_DestroyQueue.Clear();
            coroutines.Clear();
            s_PendingLevel = null;
            s_PendingOp = null;
        }
    }
}
