// Stand-in for the Unity engine: Debug logging, Application, SystemLanguage, Handheld, and AndroidJavaClass reaching host-registered Java helper stand-ins.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Debug
    {
        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
        public static void Log(object message) { Engine.Log("Log: " + Text(message)); }
        public static void LogError(object message) { Engine.Log("Error: " + Text(message)); }
        public static void LogWarning(object message) { Engine.Log("Warning: " + Text(message)); }
        /// <summary>
        /// Both draw calls have empty bodies here, whereas Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown, Hungarian = Hugarian
    }

    public static class Application
    {
        /// <summary>
        /// The language defaults to Japanese and the host can set it. Unity's property is read-only
        /// and reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;

        // Host: set once the game has called Quit().
        public static bool isQuitRequested { get; set; }

        /// <summary>
        /// The game keeps running after this call. A Unity player would close.
        /// </summary>
        public static void Quit() { isQuitRequested = true; Engine.Log("Application.Quit"); }
    }

    public static class Handheld
    {
        public static void Vibrate() { Engine.Log("Handheld.Vibrate"); }
    }

    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaClass
    {
        static readonly Dictionary<string, object> helpers = new Dictionary<string, object>();

        // Host: the stand-in object whose public methods answer the static calls of that Java class.
        public static void Register(string className, object helper) { helpers[className] = helper; }

        readonly string className;
        readonly object helper;

        public AndroidJavaClass(string className)
        {
            this.className = className;
            if (className == null || !helpers.TryGetValue(className, out helper) || helper == null)
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            object r = Invoke(methodName, args);
            if (r == null) return default(T);
            if (r is T t) return t;
            if (typeof(T) == typeof(string)) return (T)(object)Convert.ToString(r, CultureInfo.InvariantCulture);
            return (T)Convert.ChangeType(r, typeof(T), CultureInfo.InvariantCulture);
        }

        object Invoke(string methodName, object[] args)
        {
            if (args == null) args = new object[0];
            foreach (MethodInfo m in helper.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != methodName || ps.Length != args.Length) continue;
                var call = new object[args.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    Type pt = ps[i].ParameterType;
                    call[i] = args[i] == null || pt.IsInstanceOfType(args[i]) ? args[i] : Convert.ChangeType(args[i], pt, CultureInfo.InvariantCulture);
                }
                try { return m.Invoke(m.IsStatic ? null : helper, call); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: no static method \"" + methodName + "\" in " + className);
        }
    }
}
