// Object.Instantiate's copy, as Unity does it: a GameObject is copied with its whole hierarchy; each
// component gets a new instance whose serialised fields (public or [SerializeField], not [NonSerialized],
// and the backing fields of public auto-properties) are copied: references to objects inside the copied
// hierarchy point to the copies, other references are kept; arrays, List<T> and [Serializable] classes
// are copied deeply; other values (dictionaries, delegates …) keep the new instance's own value.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly object Skip = new object();

        internal static Object Clone(Object original)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return CloneGameObject(go, null);
            if (original is Component c)
            {
                Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                CloneGameObject(c.gameObject, map);
                return (Object)map[c];
            }
            if (original is Material m) return new Material(m) { name = m.name + "(Clone)" };
            Object copy;
            if (original is ScriptableObject)
            {
                copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance), 0);
            }
            else copy = original.ShallowCopy();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        private static GameObject CloneGameObject(GameObject src, Dictionary<object, object> map)
        {
            map = map ?? new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(src.transform, null, map);
            foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
                if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map, 0);
            root.name = src.name + "(Clone)";
            root.transform.localPosition = src.transform.position;
            root.transform.localRotation = src.transform.rotation;
            World.MakeLive(root);
            return root;
        }

        private static GameObject CopyTree(Transform src, Transform parent, Dictionary<object, object> map)
        {
            GameObject s = src.gameObject;
            GameObject d = new GameObject(s.name, false) { tag = s.tag, layer = s.layer, isStatic = s.isStatic };
            d.m_ActiveSelf = s.m_ActiveSelf;
            Transform t = d.transform;
            t.localPosition = src.localPosition;
            t.localRotation = src.localRotation;
            t.localScale = src.localScale;
            if (parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
            map[s] = d;
            map[src] = t;
            foreach (Component c in s.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component copy = World.NewComponent(d, c.GetType());
                if (c is Behaviour b) ((Behaviour)copy).m_Enabled = b.m_Enabled;
                map[c] = copy;
            }
            foreach (Transform child in src.m_Children) CopyTree(child, t, map);
            return d;
        }

        private static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) return true;
            // Backing fields of public auto-properties count as serialised here, while Unity
            // serialises such a field only when it carries [field: SerializeField].
            if (!f.Name.EndsWith(">k__BackingField") || !f.IsDefined(typeof(CompilerGeneratedAttribute), false)) return false;
            PropertyInfo p = f.DeclaringType.GetProperty(f.Name.Substring(1, f.Name.IndexOf('>') - 1),
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            return p != null;
        }

        private static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                && t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f)) continue;
                    object v = CopyValue(f.GetValue(src), map, depth);
                    if (v != Skip) f.SetValue(dst, v);
                }
            }
        }

        private static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            // A null stays null, while Unity's copy of a null field of a [Serializable] class type
            // (without SerializeReference) is a new default instance.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (depth > 8 || v is Delegate) return Skip;
            // Arrays of arrays, and below them lists of lists, are copied deeply here, though
            // Unity's serialiser does not serialise such nested collections.
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e = CopyValue(a.GetValue(i), map, depth + 1);
                    copy.SetValue(e == Skip ? a.GetValue(i) : e, i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                {
                    object e = CopyValue(item, map, depth + 1);
                    copy.Add(e == Skip ? item : e);
                }
                return copy;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            return Skip;
        }
    }
}
