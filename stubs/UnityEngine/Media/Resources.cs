// Stand-in for UnityEngine.Resources (Unity 4 API): loads the plain asset files under the Resources folder (format in README.md), cached by file.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        // Tried in this order for Load(path); the first two are JSON assets, .wav an AudioClip, the rest TextAssets.
        static readonly string[] extensions = { ".prefab.json", ".asset.json", ".xml", ".txt", ".json", ".bytes", ".wav" };
        static readonly HashSet<string> artTypes = new HashSet<string>
        {
            "Texture", "Texture2D", "Material", "Shader", "AnimationClip", "Mesh", "UIAtlas", "UIFont"
        };
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        static string Root { get { return Application.ResourcesFolder; } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type type)
        {
            foreach (string ext in extensions)
            {
                string file = Path.Combine(Root, path + ext);
                Object o = File.Exists(file) ? AsType(LoadFile(file, ext), type) : null;
                if (o != null)
                    return o;
            }
            // A missing art asset, meaning any type named in artTypes or derived from one, gets a
            // placeholder cached per type and path; Unity returns null for any missing asset.
            return IsArt(type) ? Placeholder(path, type) : null;
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

        public static T[] LoadAll<T>(string path) where T : Object { return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o); }

        public static Object[] LoadAll(string path, Type type)
        {
            var found = new List<Object>();
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir))
                return found.ToArray();
            string[] files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                string ext = Array.Find(extensions, e => file.EndsWith(e, StringComparison.Ordinal));
                Object o = ext == null ? null : AsType(LoadFile(file, ext), type);
                if (o != null)
                    found.Add(o);
            }
            return found.ToArray();
        }

        // Done at the end of this frame (a coroutine waiting on it goes on the next).
        public static AsyncOperation UnloadUnusedAssets()
        {
            // Nothing is unloaded here and the file cache stays as it is, unlike Unity, which
            // frees assets that are no longer referenced.
            var op = new AsyncOperation();
            Engine.endOfFrameOps.Add(op);
            return op;
        }

        static Object LoadFile(string file, string ext)
        {
            Object o;
            if (cache.TryGetValue(file, out o) && o != null)
                return o;
            string name = Path.GetFileName(file);
            name = name.Substring(0, name.Length - ext.Length);
            string kind = ext == ".prefab.json" ? "prefab" : ext == ".asset.json" ? "asset" : ext == ".wav" ? "wav" : "text";
            return AssetJson.Build(File.ReadAllBytes(file), name, kind, o2 => cache[file] = o2);
        }

        // A prefab answers a component type with that component of its root.
        internal static Object AsType(Object o, Type type)
        {
            var go = o as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(type))
                return go.GetComponent(type);
            return o != null && type.IsInstanceOfType(o) ? o : null;
        }

        static bool IsArt(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
                if (artTypes.Contains(t.Name))
                    return true;
            return false;
        }

        static Object Placeholder(string path, Type type)
        {
            string key = type.FullName + "|" + path;
            Object o;
            if (!cache.TryGetValue(key, out o) || o == null)
            {
                o = AssetJson.Create(type, path.Substring(path.LastIndexOf('/') + 1));
                cache[key] = o;
                if (o is ScriptableObject)
                    AssetJson.Call(o, "OnEnable");
            }
            return o;
        }

        internal static void ClearCache() { cache.Clear(); }
    }
}
