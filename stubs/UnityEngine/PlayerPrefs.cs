// Stand-in for Unity's engine: PlayerPrefs, kept as JSON in PlayerPrefs.txt under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public sealed class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
        internal static void ClearCache() { values = null; loadedFrom = null; }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null && loadedFrom == FilePath) return values;
                values = new Dictionary<string, object>();
                loadedFrom = FilePath;
                if (File.Exists(loadedFrom))
                {
                    try
                    {
                        foreach (var p in JObject.Parse(File.ReadAllText(loadedFrom)).Properties())
                            values[p.Name] = p.Value.Type == JTokenType.Integer ? (object)(int)(long)p.Value
                                : p.Value.Type == JTokenType.Float ? (object)(float)(double)p.Value : (string)p.Value;
                    }
                    catch (System.Exception e) { Debug.LogWarning("PlayerPrefs: cannot read " + loadedFrom + ": " + e.Message); }
                }
                return values;
            }
        }

        static void Write()
        {
            var o = new JObject();
            foreach (var kv in Values)
                o[kv.Key] = kv.Value is int i ? new JValue(i) : kv.Value is float f ? new JValue((double)f) : new JValue((string)kv.Value);
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, o.ToString());
        }

        /// <summary>
        /// Each setter, and DeleteKey and DeleteAll, rewrites the file at once; Unity holds changes
        /// in memory until Save or quit.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Write(); }
        public static void SetFloat(string key, float value) { Values[key] = value; Write(); }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; Write(); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Write(); }
        public static void DeleteAll() { Values.Clear(); Write(); }
        public static void Save() { Write(); }
    }
}
