// Stand-in for Unity's Resources, TextAsset and JsonUtility: registered prefabs, text files next to the build, JSON through System.Text.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Only .json and .txt files become TextAssets, unlike Unity, which also imports .bytes,
        /// .csv, .xml, .yaml and other text extensions.
        /// </summary>
        static readonly string[] s_TextExtensions = { ".json", ".txt" };

        static string RootFolder => Path.Combine(AppContext.BaseDirectory, "Resources");
        static string Normalize(string path) => (path ?? "").Replace('\\', '/').Trim('/');

        /// <summary>
        /// Puts an asset under a Resources path; a GameObject (or a component's object) becomes
        /// a prefab.
        /// </summary>
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject go)
            {
                Engine.MakePrefab(go);
            }
            else if (asset is Component c)
            {
                Engine.MakePrefab(c.gameObject);
            }
            s_Assets[Normalize(path)] = asset;
        }

        internal static void Clear()
        {
            s_Assets.Clear();
        }

        /// <summary>
        /// The registered asset (or component T of a registered GameObject), else a TextAsset read
        /// from Resources/PATH.json or .txt next to the build, else null.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            path = Normalize(path);
            Object asset;
            if (s_Assets.TryGetValue(path, out asset))
            {
                T found = As<T>(asset);
                if (found != null)
                {
                    return found;
                }
            }
            if (typeof(T).IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string extension in s_TextExtensions)
                {
                    string file = Path.Combine(RootFolder, path + extension);
                    if (File.Exists(file))
                    {
                        return (T)(Object)ReadText(file, path);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Every registered asset under the folder, by path (no sprite is ever found in files).
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Normalize(path);
            SortedDictionary<string, T> found = new SortedDictionary<string, T>(StringComparer.OrdinalIgnoreCase);
            // Files in the folder are never included, unlike Unity, whose LoadAll also returns the
            // text assets stored there.
            foreach (KeyValuePair<string, Object> pair in s_Assets)
            {
                if (folder.Length == 0 || pair.Key.StartsWith(folder + "/", StringComparison.OrdinalIgnoreCase) || string.Equals(pair.Key, folder, StringComparison.OrdinalIgnoreCase))
                {
                    T item = As<T>(pair.Value);
                    if (item != null)
                    {
                        found[pair.Key] = item;
                    }
                }
            }
            return new List<T>(found.Values).ToArray();
        }

        static TextAsset ReadText(string file, string path)
        {
            TextAsset text = new TextAsset(File.ReadAllText(file));
            text.name = Path.GetFileName(path);
            return text;
        }

        static T As<T>(Object asset) where T : Object
        {
            if (asset is T t)
            {
                return t;
            }
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(typeof(T)))
            {
                return go.GetComponent<T>();
            }
            if (asset is Component c && typeof(T) == typeof(GameObject))
            {
                return c.gameObject as T;
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text ?? "";
        }

        public string text { get; }
    }

    /// <summary>
    /// System.Text.Json with fields included; the engine's own value types give only their fields.
    /// </summary>
    public static class JsonUtility
    {
        /// <summary>
        /// Public fields and public properties are read and written, but private fields marked
        /// SerializeField are skipped, unlike Unity's JsonUtility, which serializes those and never
        /// properties.
        /// </summary>
        static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            AllowTrailingCommas = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            NumberHandling = JsonNumberHandling.AllowReadingFromString | JsonNumberHandling.AllowNamedFloatingPointLiterals,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnlyForEngineTypes } },
        };
        static readonly JsonSerializerOptions s_Pretty = new JsonSerializerOptions(s_Options) { WriteIndented = true };

        static void FieldsOnlyForEngineTypes(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object || info.Type.Assembly != typeof(Object).Assembly)
            {
                return;
            }
            for (int i = info.Properties.Count - 1; i >= 0; i--)
            {
                if (!(info.Properties[i].AttributeProvider is FieldInfo))
                {
                    info.Properties.RemoveAt(i);
                }
            }
        }

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, s_Options);

        public static string ToJson(object obj, bool prettyPrint = false)
        {
            if (obj == null)
            {
                return "";
            }
            return JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? s_Pretty : s_Options);
        }
    }
}
