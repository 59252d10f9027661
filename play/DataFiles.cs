// The scene's serialized values (parameter tables, strings, layer names) read from play/data/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

namespace Play
{
    public static class DataFiles
    {
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "data");

        public static JsonElement Read(string file)
        {
            return JsonDocument.Parse(File.ReadAllText(Path.Combine(Folder, file))).RootElement;
        }

        // Sets each field named in the JSON object, as the inspector would.
        public static void Fill(object target, JsonElement values)
        {
            foreach (JsonProperty p in values.EnumerateObject())
            {
                FieldInfo f = target.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f == null) throw new InvalidDataException(target.GetType().Name + " has no field " + p.Name);
                f.SetValue(target, Convert(p.Value, f.FieldType));
            }
        }

        // A JSON value as the field's type: enums by name, arrays, plain classes by field, and
        // engine assets (sound clips, textures) by resource path.
        public static object Convert(JsonElement v, Type type)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (type == typeof(string)) return v.GetString();
            if (type.IsEnum) return Enum.Parse(type, v.GetString());
            if (type == typeof(int)) return v.GetInt32();
            if (type == typeof(float)) return v.GetSingle();
            if (type == typeof(bool)) return v.GetBoolean();
            if (type == typeof(Vector3))
                return new Vector3(v[0].GetSingle(), v[1].GetSingle(), v[2].GetSingle());
            if (typeof(UnityEngine.Object).IsAssignableFrom(type)) return Resources.Load(v.GetString(), type);
            if (type.IsArray)
            {
                Type e = type.GetElementType();
                Array a = Array.CreateInstance(e, v.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in v.EnumerateArray()) a.SetValue(Convert(item, e), i++);
                return a;
            }
            object o = Activator.CreateInstance(type, true);
            Fill(o, v);
            return o;
        }
    }
}
