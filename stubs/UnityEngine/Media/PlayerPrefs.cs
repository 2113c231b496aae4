// Stand-in for UnityEngine.PlayerPrefs (Unity 4 API): kept in <persistentDataPath>/PlayerPrefs.json, written on every change; see README.md.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static SortedDictionary<string, object> prefs;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        // Ints are written as plain integers, floats always with a '.' or exponent, strings as strings.
        static SortedDictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null)
                    return prefs;
                prefs = new SortedDictionary<string, object>(System.StringComparer.Ordinal);
                if (File.Exists(FilePath))
                {
                    using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
                    {
                        foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                        {
                            if (p.Value.ValueKind == JsonValueKind.String)
                                prefs[p.Name] = p.Value.GetString();
                            else if (p.Value.GetRawText().IndexOfAny(new[] { '.', 'e', 'E' }) >= 0)
                                prefs[p.Name] = p.Value.GetSingle();
                            else
                                prefs[p.Name] = p.Value.GetInt32();
                        }
                    }
                }
                return prefs;
            }
        }

        // Drops the in-memory copy, so the next use reads the file again (a restart).
        internal static void Reload() { prefs = null; }

        static void Set(string key, object value)
        {
            Prefs[key] = value;
            Save();
        }

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        /// <summary>
        /// Only GetInt has a default-value overload here; Unity also offers GetFloat(key, default)
        /// and GetString(key, default).
        /// </summary>
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static string GetString(string key) { return Get(key, ""); }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            Prefs.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            using (var stream = new MemoryStream())
            {
                using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                {
                    w.WriteStartObject();
                    foreach (KeyValuePair<string, object> kv in Prefs)
                    {
                        w.WritePropertyName(kv.Key);
                        if (kv.Value is string)
                            w.WriteStringValue((string)kv.Value);
                        else if (kv.Value is float)
                            w.WriteRawValue(FloatText((float)kv.Value));
                        else
                            w.WriteNumberValue((int)kv.Value);
                    }
                    w.WriteEndObject();
                }
                File.WriteAllBytes(FilePath, stream.ToArray());
            }
        }

        static string FloatText(float f)
        {
            string s = f.ToString("R", CultureInfo.InvariantCulture);
            return s.IndexOfAny(new[] { '.', 'E' }) >= 0 ? s : s + ".0";
        }
    }
}
