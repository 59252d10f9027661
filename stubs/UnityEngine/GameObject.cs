// Stand-in for the Unity engine: GameObject, its components, active flags (Unity 3 rules), Find and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Active = true;
        internal bool m_Prefab;
        readonly Transform m_Transform;

        /// <summary>
        /// Any string is accepted as a tag in this stub, whereas Unity throws when a tag is not
        /// defined in its tag list.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform();
            Attach(m_Transform);
            m_Transform.m_Awoken = true;
            Engine.s_Objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_Transform; } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

        // In the scene (not a prefab, not destroyed) with its own active flag set: Unity 3 keeps
        // one flag per object, so a parent's flag does not switch its children.
        internal bool InScene { get { return !m_Destroyed && !m_Transform.root.gameObject.m_Prefab; } }
        internal bool IsLive { get { return m_Active && InScene; } }

        public bool active
        {
            get { return m_Active; }
            // Switching the flag sends no OnEnable or OnDisable in this stub, unlike Unity;
            // turning it on only gives Awake to components that have not had it yet.
            set
            {
                if (m_Active == value) return;
                m_Active = value;
                if (value) Wake();
            }
        }

        public void SetActiveRecursively(bool state)
        {
            var changed = new List<GameObject>();
            SetTree(state, changed);
            foreach (GameObject go in changed) go.Wake();
        }

        void SetTree(bool state, List<GameObject> changed)
        {
            if (m_Active != state && state) changed.Add(this);
            m_Active = state;
            foreach (Transform child in m_Transform.m_Children.ToArray()) child.gameObject.SetTree(state, changed);
        }

        // Awake for components not woken yet; animations that play automatically start again.
        internal void Wake()
        {
            if (!IsLive || Engine.s_Loading) return;
            foreach (Component c in m_Components.ToArray())
            {
                if (c.m_Destroyed) continue;
                if (!c.m_Awoken) { c.m_Awoken = true; if (c is MonoBehaviour) Engine.Send(c, "Awake", null, false); }
                Animation a = c as Animation;
                if (a != null && !c.m_Destroyed) a.PlayAutomatically();
            }
        }

        internal void WakeTree()
        {
            if (!m_Active) return;
            Wake();
            foreach (Transform child in m_Transform.m_Children.ToArray()) child.gameObject.WakeTree();
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        internal void RemoveComponent(Component c) { m_Components.Remove(c); }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c);
            Wake();
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && c is T) return c as T;
            return null;
        }

        public T GetComponentInChildren<T>() where T : class
        {
            if (!m_Active) return null;
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in m_Transform.m_Children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            var list = new List<T>();
            CollectInChildren(list);
            return list.ToArray();
        }

        void CollectInChildren<T>(List<T> list) where T : class
        {
            if (!m_Active) return;
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && c is T) list.Add(c as T);
            foreach (Transform child in m_Transform.m_Children) child.gameObject.CollectInChildren(list);
        }

        public static GameObject Find(string name)
        {
            int slash = name.IndexOf('/');
            foreach (GameObject go in Engine.Objects())
            {
                if (!go.IsLive) continue;
                if (slash < 0) { if (go.name == name) return go; continue; }
                if (go.transform.parent != null || go.name != name.Substring(0, slash)) continue;
                Transform t = go.transform.Find(name.Substring(slash + 1));
                if (t != null && t.gameObject.IsLive) return t.gameObject;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.Objects())
                if (go.IsLive && go.tag == tag) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject go in Engine.Objects())
                if (go.IsLive && go.tag == tag) list.Add(go);
            return list.ToArray();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in m_Components.ToArray())
                if (c is MonoBehaviour && !c.m_Destroyed) received |= Engine.Send(c, methodName, value, value != null);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// The options argument is ignored here: no error is logged when nothing receives the
        /// message, whereas Unity logs one under RequireReceiver.
        /// </summary>
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!m_Active) return;
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in m_Transform.m_Children.ToArray())
                child.gameObject.BroadcastMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// Marks the whole tree destroyed at once without sending OnDestroy, which Unity sends to
        /// the scripts of objects it destroys.
        /// </summary>
        internal void DestroyTree()
        {
            foreach (Transform child in m_Transform.m_Children.ToArray()) child.gameObject.DestroyTree();
            m_Transform.SetParentRaw(null);
            foreach (Component c in m_Components) c.m_Destroyed = true;
            m_Destroyed = true;
        }
    }
}
