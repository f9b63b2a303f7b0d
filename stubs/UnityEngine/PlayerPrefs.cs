// Stand-in for Unity's PlayerPrefs (the phone's store is not here): values kept in memory and written to a file in
// Application.persistentDataPath after each frame, so the game's progress survives a restart.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static bool dirty;

        static string FilePath
        {
            get { return System.IO.Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        internal static void Unload()
        {
            values = null;
            dirty = false;
        }

        static string Get(string key, char kind)
        {
            string v;
            return Values.TryGetValue(key, out v) && v[0] == kind ? v.Substring(1) : null;
        }

        static void Set(string key, char kind, string value)
        {
            Values[key] = kind + value;
            dirty = true;
        }

        public static int GetInt(string key)
        {
            string v = Get(key, 'i');
            return v == null ? 0 : int.Parse(v);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, 'i', value.ToString());
        }

        public static float GetFloat(string key)
        {
            string v = Get(key, 'f');
            return v == null ? 0f : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, 'f', value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        }

        public static string GetString(string key)
        {
            return Get(key, 's') ?? "";
        }

        public static void SetString(string key, string value)
        {
            Set(key, 's', value);
        }

        public static void Save()
        {
            if (dirty)
            {
                Directory.CreateDirectory(Application.persistentDataPath);
                File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
                dirty = false;
            }
        }
    }
}
