// Stand-in for Unity (UnityEngine.PlayerPrefs): int, float and string values kept in PlayerPrefs.json in
// Application.persistentDataPath, read on first use and written on every change.

namespace UnityEngine
{
    using System.Collections.Generic;
    using System.IO;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";
        static readonly object gate = new object();
        static Dictionary<string, object> values;
        static string loadedFrom;

        public static bool HasKey(string key) { lock (gate) return Values.ContainsKey(key); }

        // A key stored under another type reads as the default, as in Unity.
        public static int GetInt(string key, int defaultValue = 0) { lock (gate) return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { lock (gate) return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { lock (gate) return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static void DeleteKey(string key) { lock (gate) { if (Values.Remove(key)) Write(); } }
        public static void DeleteAll() { lock (gate) { Values.Clear(); Write(); } }
        public static void Save() { lock (gate) Write(); }

        static void Set(string key, object value)
        {
            lock (gate)
            {
                Values[key] = value;
                Write();
            }
        }

        static string FilePath => Path.Combine(Application.persistentDataPath, FileName);

        // Loaded again when persistentDataPath points elsewhere (a test's own folder).
        static Dictionary<string, object> Values
        {
            get
            {
                string file = FilePath;
                if (values == null || file != loadedFrom)
                {
                    values = Read(file);
                    loadedFrom = file;
                }
                return values;
            }
        }

        static Dictionary<string, object> Read(string file)
        {
            var result = new Dictionary<string, object>();
            if (!File.Exists(file))
                return result;
            try
            {
                using var reader = new JsonTextReader(new StreamReader(file)) { DateParseHandling = DateParseHandling.None };
                foreach (JProperty property in JObject.Load(reader).Properties())
                {
                    JToken value = property.Value;
                    if (value.Type == JTokenType.Integer)
                        result[property.Name] = value.Value<int>();
                    else if (value.Type == JTokenType.Float)
                        result[property.Name] = value.Value<float>();
                    else if (value.Type == JTokenType.String)
                        result[property.Name] = value.Value<string>();
                }
            }
            catch (JsonException e)
            {
                Debug.LogWarning("PlayerPrefs: " + file + " is not readable, starting empty: " + e.Message);
                result.Clear();
            }
            return result;
        }

        static void Write()
        {
            var json = new JObject();
            foreach (var pair in Values)
                json[pair.Key] = new JValue(pair.Value);
            string file = FilePath, temp = file + ".tmp";
            File.WriteAllText(temp, json.ToString(Formatting.Indented));
            File.Move(temp, file, true);
        }
    }
}
