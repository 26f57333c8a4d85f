// Stand-in for Unity's UnityEngine.PlayerPrefs: ints, floats and strings by key, kept in one JSON
// file (env PLAYERPREFS_PATH, else ~/.unity-playerprefs.json), read on first use and written on
// each change and on Save, so progress survives a restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;
        private static string loadedPath;

        private static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unity-playerprefs.json");
                return path;
            }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                string path = FilePath;
                if (values == null || loadedPath != path)
                    Load(path);
                return values;
            }
        }

        private static void Load(string path)
        {
            values = new Dictionary<string, object>();
            loadedPath = path;
            if (!File.Exists(path))
                return;
            try
            {
                JsonObject root = JsonNode.Parse(File.ReadAllText(path)) as JsonObject;
                if (root == null)
                    return;
                foreach (KeyValuePair<string, JsonNode> pair in root)
                {
                    JsonObject entry = pair.Value as JsonObject;
                    if (entry == null)
                        continue;
                    string type = (string)entry["type"];
                    JsonNode v = entry["value"];
                    if (type == "int")
                        values[pair.Key] = (int)v;
                    else if (type == "float")
                        values[pair.Key] = (float)v;
                    else
                        values[pair.Key] = (string)v;
                }
            }
            catch (Exception e)
            {
                Debug.LogError("PlayerPrefs: can't read " + path + ": " + e.Message);
            }
        }

        public static void Save()
        {
            JsonObject root = new JsonObject();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                JsonObject entry = new JsonObject();
                if (pair.Value is int)
                {
                    entry["type"] = "int";
                    entry["value"] = (int)pair.Value;
                }
                else if (pair.Value is float)
                {
                    entry["type"] = "float";
                    entry["value"] = (float)pair.Value;
                }
                else
                {
                    entry["type"] = "string";
                    entry["value"] = (string)pair.Value;
                }
                root[pair.Key] = entry;
            }
            string path = FilePath;
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            string tmp = path + ".tmp";
            File.WriteAllText(tmp, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
            File.Move(tmp, path, true);
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            // Each setter writes the whole file at once, unlike Unity, which keeps changes in
            // memory until Save is called or the application quits.
            Save();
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
            Set(key, value ?? "");
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        internal static void Reset()
        {
            values = null;
            loadedPath = null;
        }
    }
}
