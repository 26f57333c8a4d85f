// The project's assets in plain form: a ScriptableObject (or a [Serializable] value) is a JSON file
// data/assets/NAME.json whose keys are the serialized field names ("$type" names the class). Values:
// numbers, strings, enum names, arrays for arrays and lists, objects for [Serializable] classes and
// for dictionaries (keys are enum names or numbers). A ScriptableObject field takes the name of its
// asset file (or an inline object); a TextAsset field a file path under data/; a Sprite, Material,
// Texture or AudioClip field a name (a blank placeholder of that name); a GameObject or component
// field the name of a prefab the builders registered (Prefabs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Assets
{
    static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
    public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

    public static string DataRoot
    {
        get
        {
            string path = Environment.GetEnvironmentVariable("DATA_PATH");
            if (!string.IsNullOrEmpty(path))
                return path;
            for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                if (Directory.Exists(Path.Combine(dir.FullName, "data")))
                    return Path.Combine(dir.FullName, "data");
            }
            return "data";
        }
    }

    public static void Clear()
    {
        loaded.Clear();
        Prefabs.Clear();
    }

    public static T Load<T>(string name) where T : Object
    {
        return (T)Load(name, typeof(T));
    }

    static Object Load(string name, Type type)
    {
        Object asset;
        if (loaded.TryGetValue(name, out asset))
            return asset;
        if (type == typeof(TextAsset))
            asset = new TextAsset(File.ReadAllText(Path.Combine(DataRoot, name)));
        else if (type == typeof(Sprite))
            asset = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
        else if (type == typeof(AudioClip))
            asset = AudioClip.Create(name, 44100, 1, 44100, false);
        else if (type == typeof(Texture) || type == typeof(Texture2D))
            asset = new Texture2D(4, 4);
        else if (type == typeof(Material))
            asset = new Material(Shader.Find("Sprites/Default"));
        else if (typeof(ScriptableObject).IsAssignableFrom(type))
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(DataRoot, "assets", name + ".json"))))
            {
                asset = NewAsset(doc.RootElement, type);
                asset.name = name;
                loaded[name] = asset;
                Fill(asset, doc.RootElement);
                return asset;
            }
        }
        else
            throw new ArgumentException("no asset kind for " + type.Name + " " + name);
        asset.name = name;
        loaded[name] = asset;
        return asset;
    }

    static Object NewAsset(JsonElement json, Type type)
    {
        JsonElement typeName;
        if (json.TryGetProperty("$type", out typeName))
            type = typeof(DataController).Assembly.GetType(typeName.GetString()) ?? type;
        return (Object)Activator.CreateInstance(type, true);
    }

    // The serialized fields of a type, as Unity sees them: public or [SerializeField], not static,
    // not [NonSerialized], base classes included up to the engine's own (a plugin's stand-in, as
    // Spine's SkeletonDataAsset, has its fields read).
    public static IEnumerable<FieldInfo> SerializedFields(Type type)
    {
        for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
        {
            if (t.Assembly == typeof(Object).Assembly && typeof(Object).IsAssignableFrom(t) && (t.Namespace ?? "").StartsWith("UnityEngine"))
                break;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsNotSerialized || f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null))
                    continue;
                yield return f;
            }
        }
    }

    static void Fill(object target, JsonElement json)
    {
        foreach (FieldInfo f in SerializedFields(target.GetType()))
        {
            JsonElement value;
            if (json.TryGetProperty(f.Name, out value))
                f.SetValue(target, Read(value, f.FieldType));
        }
    }

    static object Read(JsonElement json, Type type)
    {
        if (json.ValueKind == JsonValueKind.Null)
            return null;
        if (type == typeof(string))
            return json.GetString();
        if (type == typeof(bool))
            return json.GetBoolean();
        if (type.IsEnum)
            return json.ValueKind == JsonValueKind.String ? Enum.Parse(type, json.GetString()) : Enum.ToObject(type, json.GetInt32());
        if (type.IsPrimitive || type == typeof(decimal))
            return Convert.ChangeType(json.GetDouble(), type);
        if (typeof(Object).IsAssignableFrom(type))
            return ReadObject(json, type);
        if (type.IsArray)
        {
            Type element = type.GetElementType();
            Array array = Array.CreateInstance(element, json.GetArrayLength());
            int i = 0;
            foreach (JsonElement item in json.EnumerateArray())
                array.SetValue(Read(item, element), i++);
            return array;
        }
        object result = Activator.CreateInstance(type, true);
        Type dictionary = Generic(type, typeof(Dictionary<,>));
        Type list = Generic(type, typeof(List<>));
        if (dictionary != null)
        {
            Type[] kv = dictionary.GetGenericArguments();
            foreach (JsonProperty p in json.EnumerateObject())
            {
                object key = kv[0].IsEnum ? Enum.Parse(kv[0], p.Name) : Convert.ChangeType(p.Name, kv[0]);
                ((IDictionary)result)[key] = Read(p.Value, kv[1]);
            }
        }
        else if (list != null)
        {
            foreach (JsonElement item in json.EnumerateArray())
                ((IList)result).Add(Read(item, list.GetGenericArguments()[0]));
        }
        else
            Fill(result, json);
        return result;
    }

    static Object ReadObject(JsonElement json, Type type)
    {
        if (json.ValueKind == JsonValueKind.Object)
        {
            Object inline = NewAsset(json, type);
            Fill(inline, json);
            return inline;
        }
        string name = json.GetString();
        if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
        {
            GameObject prefab = Prefabs[name];
            return type == typeof(GameObject) ? prefab : (Object)prefab.GetComponent(type);
        }
        return Load(name, type);
    }

    static Type Generic(Type type, Type definition)
    {
        for (Type t = type; t != null; t = t.BaseType)
        {
            if (t.IsGenericType && t.GetGenericTypeDefinition() == definition)
                return t;
        }
        return null;
    }
}
