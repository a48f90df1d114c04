// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in a JSON file under persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Keys hold an int, a float or a string, as in Unity: reading a key as another kind gives
    /// the default. The values live in {persistentDataPath}/PlayerPrefs.json, read on first use
    /// and written after each change, so they survive a restart:
    /// { "key": { "int": 1 }, "other": { "float": 0.5 }, "name": { "string": "text" } }.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly object gate = new object();
        private static Dictionary<string, object> values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        /// <summary>Forgets what was read, so the next use reads the file of the (new) persistent folder.</summary>
        internal static void Reload()
        {
            lock (gate)
            {
                values = null;
            }
        }

        public static bool HasKey(string key)
        {
            lock (gate)
            {
                return Values.ContainsKey(key);
            }
        }

        public static int GetInt(string key)
        {
            lock (gate)
            {
                object v;
                return Values.TryGetValue(key, out v) && v is int ? (int)v : 0;
            }
        }

        public static float GetFloat(string key)
        {
            lock (gate)
            {
                object v;
                return Values.TryGetValue(key, out v) && v is float ? (float)v : 0f;
            }
        }

        public static string GetString(string key)
        {
            lock (gate)
            {
                object v;
                return Values.TryGetValue(key, out v) && v is string ? (string)v : string.Empty;
            }
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? string.Empty);
        }

        public static void DeleteKey(string key)
        {
            lock (gate)
            {
                if (Values.Remove(key))
                {
                    Write();
                }
            }
        }

        public static void DeleteAll()
        {
            lock (gate)
            {
                Values.Clear();
                Write();
            }
        }

        public static void Save()
        {
            lock (gate)
            {
                Write();
            }
        }

        private static void Set(string key, object value)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }
            lock (gate)
            {
                Values[key] = value;
                // The file is rewritten on every change. Unity keeps changes in memory and writes
                // them only on Save or when the application quits.
                Write();
            }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = Read();
                }
                return values;
            }
        }

        private static Dictionary<string, object> Read()
        {
            Dictionary<string, object> read = new Dictionary<string, object>();
            string path = FilePath;
            if (!File.Exists(path))
            {
                return read;
            }
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllBytes(path)))
                {
                    foreach (JsonProperty entry in doc.RootElement.EnumerateObject())
                    {
                        foreach (JsonProperty typed in entry.Value.EnumerateObject())
                        {
                            switch (typed.Name)
                            {
                                case "int": read[entry.Name] = typed.Value.GetInt32(); break;
                                case "float": read[entry.Name] = typed.Value.GetSingle(); break;
                                case "string": read[entry.Name] = typed.Value.GetString(); break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("PlayerPrefs: cannot read " + path + ": " + e.Message);
            }
            return read;
        }

        private static void Write()
        {
            string path = FilePath;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                string temp = path + ".tmp";
                using (FileStream stream = File.Create(temp))
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
                {
                    writer.WriteStartObject();
                    foreach (KeyValuePair<string, object> kv in Values)
                    {
                        writer.WriteStartObject(kv.Key);
                        if (kv.Value is int)
                        {
                            writer.WriteNumber("int", (int)kv.Value);
                        }
                        else if (kv.Value is float)
                        {
                            writer.WriteNumber("float", (float)kv.Value);
                        }
                        else
                        {
                            writer.WriteString("string", (string)kv.Value);
                        }
                        writer.WriteEndObject();
                    }
                    writer.WriteEndObject();
                }
                File.Move(temp, path, true);
            }
            catch (Exception e)
            {
                Debug.LogError("PlayerPrefs: cannot write " + path + ": " + e.Message);
            }
        }
    }
}
