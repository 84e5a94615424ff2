// Stand-in for the PreviewLabs PlayerPrefs plug-in (PreviewLabs.PlayerPrefs), renamed SunnyPlayerPrefs by the game and
// given its own setters: the player's key-value store. Values live in memory, are read from SunnyPlayerPrefs.txt in
// Application.persistentDataPath on first use (and again by DuPaDaXing(diehole: true) or when that folder changes), and
// are written there, as JSON encrypted with the game's Core.Kernel.Cipher.AESCode, by Flush() or a setter's flush flag.
// The QiaoGe_ setters keep a value protected (FaLaoHuHang.JiaFaLao); their getters read a damaged one as 0.

namespace PreviewLabs
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using Core.Kernel.Cipher;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using UnityEngine;

    public static class SunnyPlayerPrefs
    {
        const string FileName = "SunnyPlayerPrefs.txt";
        static readonly AESCode cipher = new AESCode("REPLACE_WITH_32_BYTE_SECRET_KEY!");
        static Dictionary<string, object> values;
        static string loadedFrom;

        static string FilePath => System.IO.Path.Combine(Application.persistentDataPath, FileName);

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath) Load();
                return values;
            }
        }

        // Reads the store from its file; diehole drops what is in memory and reads it again.
        public static void DuPaDaXing(bool diehole = false)
        {
            if (diehole || values == null) Load();
        }

        static void Load()
        {
            string file = FilePath;
            loadedFrom = file;
            values = new Dictionary<string, object>();
            if (!File.Exists(file)) return;
            try
            {
                values = Parse(cipher.Decrypt(File.ReadAllText(file)));
            }
            catch (Exception e)
            {
                Debug.LogWarning("SunnyPlayerPrefs: " + file + " is not readable, starting empty: " + e.Message);
            }
        }

        /// <summary>
        /// This stub writes the file on every call. PreviewLabs' Flush writes only when the table
        /// has changed since its last write.
        /// </summary>
        public static void Flush()
        {
            string file = FilePath, temp = file + ".tmp";
            File.WriteAllText(temp, cipher.Encrypt(GetSerializedOutput()) ?? "");
            File.Move(temp, file, true);
        }

        static void Set(string key, object value, bool flush)
        {
            Values[key] = value;
            if (flush) Flush();
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteKey(string key, bool flush = false)
        {
            if (Values.Remove(key) && flush) Flush();
        }

        public static void DeleteAll() => Values.Clear();

        public static void ChangeKey(string originalKey, string targetKey)
        {
            if (!Values.TryGetValue(originalKey, out object value)) return;
            Values.Remove(originalKey);
            Values[targetKey] = value;
        }

        public static void SetInt(string key, int value, bool flush = false) => Set(key, value, flush);
        public static void SetString(string key, string value, bool flush = false) => Set(key, value ?? "", flush);
        public static void SetBool(string key, bool pTrue, bool IsSave = false) => Set(key, pTrue, IsSave);
        public static void SetLong(string key, long value, bool flush = false) => Set(key, value, flush);
        public static void SetFloat(string key, float value, bool flush = false) => Set(key, value, flush);
        public static void SetStringArray(string key, params string[] value) => Set(key, value ?? new string[0], false);

        public static string GetString(string key, string defaultValue = "")
        {
            if (!Values.TryGetValue(key, out object v)) return defaultValue;
            return v is string s ? s : v is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : v.ToString();
        }

        /// <summary>
        /// A stored value that is not an int is converted here when it is a number or numeric
        /// string within int range, and otherwise gives defaultValue. PreviewLabs' GetInt casts the
        /// stored object to int, so a value of another type throws there.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0)
        {
            if (!Values.TryGetValue(key, out object v)) return defaultValue;
            if (v is int i) return i;
            return TryNumber(v, out double d) && d >= int.MinValue && d <= int.MaxValue ? (int)d : defaultValue;
        }

        public static long GetLong(string key, long defaultValue = 0)
        {
            if (!Values.TryGetValue(key, out object v)) return defaultValue;
            if (v is long l || v is string s && long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l;
            return TryNumber(v, out double d) ? (long)d : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f) =>
            Values.TryGetValue(key, out object v) && TryNumber(v, out double d) ? (float)d : defaultValue;

        public static bool GetBool(string key, bool defaultValue = false) =>
            Values.TryGetValue(key, out object v) && (v is bool || v is string) && bool.TryParse(v.ToString(), out bool b) ? b : defaultValue;

        public static string[] GetStringArray(string key) =>
            Values.TryGetValue(key, out object v) && v is string[] a ? a : new string[0];

        static bool TryNumber(object v, out double d)
        {
            switch (v)
            {
                case int i: d = i; return true;
                case long l: d = l; return true;
                case float f: d = f; return true;
                case double x: d = x; return true;
                case string s: return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
                default: d = 0; return false;
            }
        }

        // Protected values: kept encrypted, so an edit of the file or of memory does not give a valid number.
        public static void QiaoGe_SHuoD1T(string key, int value, bool flush = false) => Set(key, FaLaoHuHang.JiaFaLao(value), flush);
        public static void QiaoGe_SLChang(string key, long value, bool flush = false) => Set(key, FaLaoHuHang.JiaFaLao(value), flush);

        public static int QiaoGe_HuoD1T(string key)
        {
            try { return FaLaoHuHang.JieFaLaoZheng(GetString(key)); }
            catch (Exception) { return 0; }
        }

        public static long QiaoGe_GLChang(string key)
        {
            try { return FaLaoHuHang.JieFaLaoChang(GetString(key)); }
            catch (Exception) { return 0; }
        }

        // The whole store as one JSON object (the cloud save the game uploads), and the way back.
        public static string GetSerializedOutput()
        {
            var json = new JObject();
            foreach (var pair in Values)
                json[pair.Key] = pair.Value is string[] a ? new JArray(a) : new JValue(pair.Value);
            return json.ToString(Formatting.None);
        }

        public static void SetSerializedInput(string serialized)
        {
            values = string.IsNullOrEmpty(serialized) ? new Dictionary<string, object>() : Parse(serialized);
            loadedFrom = FilePath;
            Flush();
        }

        static Dictionary<string, object> Parse(string serialized)
        {
            var result = new Dictionary<string, object>();
            using var reader = new JsonTextReader(new StringReader(serialized)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double };
            foreach (JProperty property in JObject.Load(reader).Properties())
            {
                JToken value = property.Value;
                switch (value.Type)
                {
                    case JTokenType.Integer:
                        long l = value.Value<long>();
                        result[property.Name] = l >= int.MinValue && l <= int.MaxValue ? (object)(int)l : l;
                        break;
                    case JTokenType.Float: result[property.Name] = value.Value<float>(); break;
                    case JTokenType.Boolean: result[property.Name] = value.Value<bool>(); break;
                    case JTokenType.Array: result[property.Name] = value.Values<string>().ToArray(); break;
                    default: result[property.Name] = value.Value<string>() ?? ""; break;
                }
            }
            return result;
        }

        // Old saves ("key : value : type ; ...") escape the separators inside keys and values with a backslash.
        public static string DeEscapeNonSeperators(string value, string[] separators)
        {
            var sb = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == '\\' && i + 1 < value.Length && (value[i + 1] == '\\' || separators.Contains(value[i + 1].ToString())))
                    i++;
                sb.Append(value[i]);
            }
            return sb.ToString();
        }
    }
}
