// Stand-in for Unity's UnityEngine.Resources and TextAsset: assets read from the data/ folder
// (env DATA_PATH, else the first 'data' folder found walking up from the program's folder).
// Resources.Load("A/B") reads data/A/B.txt|.csv|.json|.bytes as a TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] data;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            data = Encoding.UTF8.GetBytes(text ?? "");
        }

        internal TextAsset(byte[] bytes)
        {
            data = bytes;
        }

        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(data);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public static class Resources
    {
        private static readonly string[] textExtensions = { ".txt", ".csv", ".json", ".bytes" };
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        internal static string DataRoot
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("DATA_PATH");
                if (!string.IsNullOrEmpty(env))
                    return env;
                for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                {
                    string candidate = Path.Combine(dir.FullName, "data");
                    if (Directory.Exists(candidate))
                        return candidate;
                }
                return Path.Combine(AppContext.BaseDirectory, "data");
            }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object made;
            if (registered.TryGetValue(path, out made))
                return systemTypeInstance.IsInstanceOfType(made) ? made : null;
            string full = Path.Combine(DataRoot, path.Replace('\\', '/'));
            // Only text-like files become assets here, each as a TextAsset, with .txt tried before
            // .csv, .json and .bytes; Unity would also load textures, prefabs and other asset
            // types.
            foreach (string ext in textExtensions)
            {
                if (File.Exists(full + ext))
                {
                    Object asset = LoadFile(full + ext);
                    return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
                }
            }
            return null;
        }

        public static Object[] LoadAll(string path)
        {
            List<Object> assets = new List<Object>();
            string dir = Path.Combine(DataRoot, path.Replace('\\', '/'));
            if (!Directory.Exists(dir))
                return assets.ToArray();
            List<string> files = new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
            files.Sort(StringComparer.Ordinal);
            foreach (string file in files)
            {
                if (Array.IndexOf(textExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0)
                    assets.Add(LoadFile(file));
            }
            return assets.ToArray();
        }

        private static Object LoadFile(string file)
        {
            string key = Path.GetFullPath(file);
            Object asset;
            if (loaded.TryGetValue(key, out asset) && asset)
                return asset;
            asset = new TextAsset(File.ReadAllBytes(file));
            asset.name = Path.GetFileNameWithoutExtension(file);
            loaded[key] = asset;
            return asset;
        }
    }
}
