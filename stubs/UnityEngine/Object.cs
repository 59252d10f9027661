// Stand-in for the Unity engine: the base object, its fake null, Destroy and Instantiate (a deep copy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        int m_InstanceId = --s_NextId;
        internal bool m_Destroyed;
        string m_Name = "";

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public int GetInstanceID() { return m_InstanceId; }

        /// <summary>
        /// This prints the short type name, as in "Box (GameObject)". Unity prints the full type
        /// name, as in "Box (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        // A destroyed object compares equal to null, as in Unity.
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return m_InstanceId; }

        /// <summary>
        /// The object counts as destroyed, and compares equal to null, as soon as this returns.
        /// Unity delays the actual destruction until the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            GameObject go = obj as GameObject;
            if (go != null) { go.DestroyTree(); return; }
            Component c = obj as Component;
            // Destroying a Transform here leaves it attached but marks it destroyed. Unity refuses
            // to destroy a Transform and logs an error telling the caller to destroy the
            // GameObject instead.
            if (c != null && !(c is Transform)) { c.gameObject.RemoveComponent(c); }
            obj.m_Destroyed = true;
        }

        public static void DestroyObject(Object obj) { Destroy(obj); }

        // One scene only: nothing is unloaded.
        public static void DontDestroyOnLoad(Object target) { }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            if (go != null) return Cloner.Clone(go);
            Component c = original as Component;
            if (c != null)
            {
                GameObject copy = Cloner.Clone(c.gameObject);
                int index = c.gameObject.m_Components.IndexOf(c);
                return copy.m_Components[index];
            }
            Object asset = (Object)Cloner.CopyPlain(original);
            asset.m_InstanceId = --s_NextId;
            asset.name = original.name + "(Clone)";
            return asset;
        }
    }

    // Deep copy of a hierarchy: references into the copied hierarchy are pointed at the copies.
    static class Cloner
    {
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CopyTree(original, null, map, pairs);
            copy.name = original.name + "(Clone)";
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
            copy.WakeTree();
            return copy;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map,
            List<KeyValuePair<Component, Component>> pairs)
        {
            var dst = new GameObject(src.name);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.m_Active = src.m_Active;
            map[src] = dst;
            map[src.transform] = dst.transform;
            Transform t = dst.transform;
            t.SetParentRaw(parent);
            t.localPosition = src.transform.localPosition;
            t.localRotation = src.transform.localRotation;
            t.localScale = src.transform.localScale;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.Attach(n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in src.transform.m_Children.ToArray())
                CopyTree(child.gameObject, t, map, pairs);
            return dst;
        }

        // Engine and plug-in components keep all their state; game scripts keep what Unity
        // serializes (public or [SerializeField] fields), the rest comes from their constructor.
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            bool engineType = src.GetType().Assembly != null && IsEngineAssembly(src.GetType().Assembly);
            for (Type t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                bool all = engineType || IsEngineAssembly(t.Assembly);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!all && !Serialized(f)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, all));
                }
            }
        }

        static bool IsEngineAssembly(Assembly a)
        {
            string n = a.GetName().Name;
            return n == "UnityEngine" || n == "EZGUI";
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsNotSerialized || f.IsInitOnly) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, bool all)
        {
            if (v == null) return null;
            Object o = v as Object;
            if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate) return v;
            if (t.IsArray)
            {
                Array a = (Array)v;
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, all), i);
                return n;
            }
            if (v is IList && t.IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) n.Add(CopyValue(e, map, all));
                return n;
            }
            // In a game script's copy, Unity's serializer skips dictionary fields, so the clone
            // keeps whatever dictionary its initializer gives. This stub fills the field with
            // copies of the original's entries instead.
            if (v is IDictionary && t.IsGenericType)
            {
                IDictionary n = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in (IDictionary)v) n[CopyValue(e.Key, map, all)] = CopyValue(e.Value, map, all);
                return n;
            }
            if (t.IsValueType) return v;
            if (t.IsDefined(typeof(SerializableAttribute), false) || IsEngineAssembly(t.Assembly))
            {
                object n = CopyPlain(v);
                for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                    foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(n, CopyValue(f.GetValue(v), map, all));
                return n;
            }
            // Any other reference, such as an instance of a class that is neither [Serializable]
            // nor engine-defined, is shared with the copy. Unity does not serialize such a field
            // in a game script, so there the clone keeps its own initializer value.
            return v;
        }

        internal static object CopyPlain(object v)
        {
            return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
        }
    }
}
