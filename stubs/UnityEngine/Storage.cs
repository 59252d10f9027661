// Stand-in for the Unity engine: PlayerPrefs kept in a text file, and Resources.Load giving registered prefabs or blank assets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> table = new Dictionary<string, object>();
        static string path;

        // Host: where the prefs live; setting it loads the file if it exists, else starts empty.
        public static string FilePath
        {
            get { return path; }
            set
            {
                path = value;
                table.Clear();
                if (path == null || !File.Exists(path)) return;
                foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                {
                    string[] f = line.Split('\t');
                    if (f.Length != 3) continue;
                    string key = Unescape(f[0]), v = Unescape(f[2]);
                    if (f[1] == "i" && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) table[key] = i;
                    else if (f[1] == "f" && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float x)) table[key] = x;
                    else if (f[1] == "s") table[key] = v;
                }
            }
        }

        public static int GetInt(string key, int defaultValue) { return table.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue) { return table.TryGetValue(key, out object v) && v is float x ? x : defaultValue; }
        public static string GetString(string key, string defaultValue) { return table.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { table[key] = value; }
        public static void SetFloat(string key, float value) { table[key] = value; }
        public static void SetString(string key, string value) { table[key] = value ?? ""; }
        public static void DeleteAll() { table.Clear(); }

        public static void Save()
        {
            // With no FilePath set, Save writes nothing, so values last only as long as the
            // process. Unity saves them to its own store with no path needed.
            if (string.IsNullOrEmpty(path)) return;
            var keys = new List<string>(table.Keys);
            keys.Sort(string.CompareOrdinal);
            var sb = new StringBuilder();
            foreach (string k in keys)
            {
                object v = table[k];
                string type = v is int ? "i" : v is float ? "f" : "s";
                string text = v is float x ? x.ToString("R", CultureInfo.InvariantCulture) : v is int i ? i.ToString(CultureInfo.InvariantCulture) : (string)v;
                sb.Append(Escape(k)).Append('\t').Append(type).Append('\t').Append(Escape(text)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            var sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c != '\\' || i + 1 >= s.Length) { sb.Append(c); continue; }
                char n = s[++i];
                sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
            }
            return sb.ToString();
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> blanks = new Dictionary<string, Object>();

        // Host: the prefab or asset that Resources.Load returns for a path.
        public static void Register(string path, Object asset) { registered[path] = asset; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path) || path.EndsWith("/")) return null;
            if (type == null) type = typeof(Object);
            // Any unregistered path asked for as Object, Texture or Texture2D gives a blank 64 by
            // 64 Texture2D, and one asked for as AudioClip gives a blank clip, cached per kind and
            // path. Unity returns null when no asset is at the path.
            if (registered.TryGetValue(path, out Object asset) && asset != null && type.IsInstanceOfType(asset)) return asset;
            string kind;
            if (type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(Object)) kind = "Texture2D";
            else if (type == typeof(AudioClip)) kind = "AudioClip";
            else return null;
            string key = kind + "|" + path;
            if (blanks.TryGetValue(key, out Object blank) && blank != null) return blank;
            if (kind == "Texture2D") blank = new Texture2D(64, 64);
            else blank = new AudioClip(path, 1f);
            blank.name = path;
            blanks[key] = blank;
            return blank;
        }

        /// <summary>
        /// Does nothing here, unlike Unity, which unloads assets that nothing references.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }
}
