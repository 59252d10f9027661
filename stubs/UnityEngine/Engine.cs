// Stand-in for the Unity engine: the frame loop (Awake, Start, Update, LateUpdate), message dispatch by name, Time and Input.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>> s_Invokes =
            new List<KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        // Where the game's log lines go (the host prints them).
        public static Action<string> LogSink = Console.WriteLine;

        public static void Log(string line) { LogSink(line); }

        // A prefab: an asset outside the scene; it gets no messages and Find does not see it.
        public static GameObject CreatePrefab(string name)
        {
            var go = new GameObject(name);
            go.m_Prefab = true;
            return go;
        }

        internal static bool s_Loading;

        // Loads a scene as Unity does: the objects are made with their flags set, then every
        // active one is woken, in the order it was made.
        public static void LoadScene(Action build)
        {
            s_Loading = true;
            try { build(); }
            finally { s_Loading = false; }
            foreach (GameObject go in Objects()) go.Wake();
        }

        // Destroys every object of the scene, so that a host can build a new one; prefabs are
        // assets and stay, as the game's static caches may still hold them.
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.InScene && go.transform.parent == null) go.DestroyTree();
            s_Objects.RemoveAll(go => go.m_Destroyed);
            s_Invokes.Clear();
            Time.time = 0;
            Time.frameCount = 0;
            Input.Clear();
        }

        internal static IEnumerable<GameObject> Objects()
        {
            s_Objects.RemoveAll(go => go.m_Destroyed);
            return s_Objects.ToArray();
        }

        public static IEnumerable<T> Live<T>() where T : Component
        {
            foreach (GameObject go in Objects())
            {
                if (!go.IsLive) continue;
                foreach (Component c in go.m_Components.ToArray())
                    if (!c.m_Destroyed && c is T) yield return (T)c;
            }
        }

        static bool Runs(Behaviour b) { return !b.m_Destroyed && b.enabled && b.m_GameObject.IsLive; }

        // One frame: Start before a script's first Update, Update, engine ticks, animation, LateUpdate.
        public static void Step()
        {
            Time.time += Time.deltaTime;
            Time.frameCount++;
            foreach (var inv in s_Invokes.ToArray())
            {
                if (inv.Key > Time.time) continue;
                s_Invokes.Remove(inv);
                if (Runs(inv.Value.Key)) Send(inv.Value.Key, inv.Value.Value, null, false);
            }
            var scripts = new List<MonoBehaviour>(Live<MonoBehaviour>());
            foreach (MonoBehaviour b in scripts)
                if (!b.m_Started && Runs(b)) { b.m_Started = true; Send(b, "Start", null, false); }
            foreach (MonoBehaviour b in scripts)
                if (b.m_Started && Runs(b)) Send(b, "Update", null, false);
            foreach (NavMeshAgent a in Live<NavMeshAgent>()) if (a.enabled) a.EngineTick(Time.deltaTime);
            Physics.Step(Time.deltaTime);
            foreach (ParticleEmitter p in Live<ParticleEmitter>()) p.EngineTick(Time.deltaTime);
            foreach (AudioSource a in Live<AudioSource>()) if (a.enabled) a.EngineTick(Time.deltaTime);
            foreach (Animation a in Live<Animation>()) if (a.enabled) a.Advance(Time.deltaTime);
            foreach (MonoBehaviour b in scripts)
                if (b.m_Started && Runs(b)) Send(b, "LateUpdate", null, false);
            Input.EndFrame();
        }

        // Sends a message to every script of the scene (OnApplicationPause, OnApplicationQuit).
        public static void SendToAll(string methodName, object value)
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                if (Runs(b)) Send(b, methodName, value, value != null);
        }

        internal static void Schedule(MonoBehaviour target, string methodName, float delay)
        {
            s_Invokes.Add(new KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>(Time.time + delay,
                new KeyValuePair<MonoBehaviour, string>(target, methodName)));
        }

        // Calls a method by name as Unity's messages do: the most derived declaration, any
        // visibility; with an argument a one-parameter method that takes it, else a parameterless one.
        internal static bool Send(Component target, string methodName, object arg, bool hasArg)
        {
            MethodInfo m = Lookup(target.GetType(), methodName, hasArg ? (arg == null ? typeof(object) : arg.GetType()) : null);
            if (m == null) return false;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException ?? e;
                Log("Exception: " + inner.GetType().Name + ": " + inner.Message + " in " + target.GetType().Name + "." + methodName);
                Log(inner.StackTrace);
            }
            return true;
        }

        static MethodInfo Lookup(Type type, string name, Type argType)
        {
            string key = type.FullName + ":" + name + ":" + (argType == null ? "" : argType.FullName);
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo plain = null, withArg = null;
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0) plain = m;
                    else if (ps.Length == 1 && argType != null && !ps[0].ParameterType.IsByRef
                             && ps[0].ParameterType.IsAssignableFrom(argType)) withArg = m;
                }
                found = withArg ?? plain;
            }
            s_Methods[key] = found;
            return found;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = 1f / 30f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
    }

    public enum KeyCode
    {
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Escape, Space, Return
    }

    // The host sets what is pressed; a key or button press lasts one frame.
    public static class Input
    {
        static readonly List<Touch> s_Touches = new List<Touch>();
        static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        static readonly HashSet<string> s_Buttons = new HashSet<string>();
        static bool s_Mouse;
        static Vector3 s_MousePosition;

        public static int touchCount { get { return s_Touches.Count; } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }
        public static bool GetMouseButton(int button) { return button == 0 && s_Mouse; }
        public static Vector3 mousePosition { get { return s_MousePosition; } }
        public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key); }
        public static bool GetButtonDown(string buttonName) { return s_Buttons.Contains(buttonName); }

        public static void SetTouches(params Vector2[] positions)
        {
            s_Touches.Clear();
            for (int i = 0; i < positions.Length; i++) s_Touches.Add(new Touch { fingerId = i, position = positions[i] });
        }

        public static void SetMouse(bool down, Vector3 position) { s_Mouse = down; s_MousePosition = position; }
        public static void PressKey(KeyCode key) { s_Keys.Add(key); }
        public static void PressButton(string buttonName) { s_Buttons.Add(buttonName); }

        internal static void EndFrame() { s_Keys.Clear(); s_Buttons.Clear(); }

        internal static void Clear() { s_Touches.Clear(); s_Mouse = false; EndFrame(); }
    }
}
