// Stand-in for Unity's asset deserialization: builds prefabs and assets from the plain JSON format in README.md (used by Resources and AssetBundle).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    static class AssetJson
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        // kind: "prefab", "asset", "wav", "text", or null to tell by the content (asset bundles).
        // register is called with the new object before its fields are read, so references may loop.
        internal static Object Build(byte[] data, string name, string kind, Action<Object> register)
        {
            // When kind is null, the content decides the format: a RIFF header means WAV and a
            // leading brace means JSON. Unity's asset bundles carry each object's type in their
            // own binary serialized data instead.
            string head = Encoding.UTF8.GetString(data, 0, Math.Min(data.Length, 64)).TrimStart('\uFEFF', ' ', '\t', '\r', '\n');
            if (kind == null)
                kind = head.StartsWith("RIFF") ? "wav" : head.StartsWith("{") ? "json" : "text";
            if (kind == "wav" || kind == "text")
            {
                Object o = kind == "wav" ? (Object)AudioClip.FromWav(data, name) : new TextAsset(data);
                o.name = name;
                register(o);
                return o;
            }
            var options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            using (JsonDocument doc = JsonDocument.Parse(data, options))
            {
                JsonElement root = doc.RootElement, v;
                if (kind == "json")
                    kind = root.TryGetProperty("type", out v) && !root.TryGetProperty("components", out v) ? "asset" : "prefab";
                if (kind == "prefab")
                {
                    var pending = new List<KeyValuePair<object, JsonElement>>();
                    GameObject go = BuildObject(root, name, null, pending);
                    register(go);
                    foreach (KeyValuePair<object, JsonElement> p in pending)
                        SetFields(p.Key, p.Value, go);
                    return go;
                }
                Type type = TypeByName(root.GetProperty("type").GetString());
                if (type == null)
                    return null;
                Object asset = Create(type, name);
                register(asset);
                if (root.TryGetProperty("fields", out v))
                    SetFields(asset, v, null);
                if (asset is ScriptableObject)
                    Call(asset, "OnEnable");
                return asset;
            }
        }

        static GameObject BuildObject(JsonElement e, string name, Transform parent, List<KeyValuePair<object, JsonElement>> pending)
        {
            JsonElement v;
            GameObject go = GameObject.NewAsset(name ?? (e.TryGetProperty("name", out v) ? v.GetString() : "GameObject"));
            if (parent != null)
                go.transform.parent = parent;
            if (e.TryGetProperty("tag", out v))
                go.tag = v.GetString();
            if (e.TryGetProperty("layer", out v))
                go.layer = v.GetInt32();
            var claimed = new List<Component>();
            if (e.TryGetProperty("components", out v))
            {
                foreach (JsonElement c in v.EnumerateArray())
                {
                    Type t = TypeByName(c.GetProperty("type").GetString());
                    if (t == null)
                        continue;
                    // A component added already (the Transform, or one a [RequireComponent] brought) is used as it is.
                    Component comp = t == typeof(Transform) ? go.transform : go.GetComponent(t);
                    if (comp == null || comp.GetType() != t || claimed.Contains(comp))
                        comp = go.AddComponent(t);
                    claimed.Add(comp);
                    JsonElement fields;
                    if (c.TryGetProperty("fields", out fields))
                        pending.Add(new KeyValuePair<object, JsonElement>(comp, fields));
                }
            }
            if (e.TryGetProperty("children", out v))
                foreach (JsonElement child in v.EnumerateArray())
                    BuildObject(child, null, go.transform, pending);
            if (e.TryGetProperty("active", out v) && !v.GetBoolean())
                go.SetActive(false);
            return go;
        }

        // A blank object of that type: a component on a new asset GameObject, or the Object itself.
        internal static Object Create(Type type, string name)
        {
            if (typeof(Component).IsAssignableFrom(type))
                return GameObject.NewAsset(name).AddComponent(type);
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        static void SetFields(object target, JsonElement fields, GameObject prefab)
        {
            foreach (JsonProperty p in fields.EnumerateObject())
            {
                bool found = false;
                for (Type t = target.GetType(); t != null && !found; t = t.BaseType)
                {
                    // Any field, public or private, and any property with a setter is filled here
                    // by its name. Unity's serializer fills only public or [SerializeField] fields
                    // and never properties.
                    FieldInfo f = t.GetField(p.Name, Members);
                    PropertyInfo pi = f == null ? t.GetProperty(p.Name, Members) : null;
                    if (f != null)
                        f.SetValue(target, Value(p.Value, f.FieldType, prefab));
                    else if (pi != null && pi.GetSetMethod(true) != null)
                        pi.SetValue(target, Value(p.Value, pi.PropertyType, prefab));
                    found = f != null || pi != null;
                }
                // Unity drops serialized data with no matching field silently, but this stub logs
                // a warning for it.
                if (!found)
                    Debug.LogWarning("Asset field " + p.Name + " not found on " + target.GetType().Name);
            }
        }

        static object Value(JsonElement e, Type t, GameObject prefab)
        {
            if (e.ValueKind == JsonValueKind.Null)
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (typeof(Object).IsAssignableFrom(t))
                return Reference(e, t, prefab);
            if (t == typeof(string))
                return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (t == typeof(bool))
                return e.ValueKind == JsonValueKind.String ? bool.Parse(e.GetString()) : e.GetBoolean();
            if (t.IsEnum)
                return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt64());
            if (t.IsPrimitive || t == typeof(decimal))
                return Convert.ChangeType(e.ValueKind == JsonValueKind.String ? (object)e.GetString() : e.GetDouble(), t, CultureInfo.InvariantCulture);
            if (e.ValueKind == JsonValueKind.Array && (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type item = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
                foreach (JsonElement x in e.EnumerateArray())
                    list.Add(Value(x, item, prefab));
                if (!t.IsArray)
                    return list;
                Array a = Array.CreateInstance(item, list.Count);
                list.CopyTo(a, 0);
                return a;
            }
            if (e.ValueKind == JsonValueKind.Array)
                return Numbers(e, t);
            object o = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            SetFields(o, e, prefab);
            return o;
        }

        // Vector2/3/4, Quaternion, Color and Rect written as [x, y, ...] / [r, g, b, a].
        static object Numbers(JsonElement e, Type t)
        {
            var n = new List<float>();
            foreach (JsonElement x in e.EnumerateArray())
                n.Add(x.GetSingle());
            Func<int, float, float> at = (i, d) => i < n.Count ? n[i] : d;
            if (t == typeof(Vector2))
                return new Vector2(at(0, 0f), at(1, 0f));
            if (t == typeof(Vector3))
                return new Vector3(at(0, 0f), at(1, 0f), at(2, 0f));
            if (t == typeof(Vector4))
                return new Vector4(at(0, 0f), at(1, 0f), at(2, 0f), at(3, 0f));
            if (t == typeof(Quaternion))
                return new Quaternion(at(0, 0f), at(1, 0f), at(2, 0f), at(3, 1f));
            if (t == typeof(Color))
                return new Color(at(0, 0f), at(1, 0f), at(2, 0f), at(3, 1f));
            if (t == typeof(Rect))
                return new Rect(at(0, 0f), at(1, 0f), at(2, 0f), at(3, 0f));
            throw new FormatException("no array form for " + t.Name);
        }

        // {"$asset":"path/under/Resources"} or, inside a prefab, {"$ref":"Child/Path","$type":"Component"}.
        static object Reference(JsonElement e, Type t, GameObject prefab)
        {
            JsonElement v;
            if (e.TryGetProperty("$asset", out v))
            {
                string path = v.GetString();
                return Resources.Load(path.StartsWith("Resources/") ? path.Substring(10) : path, t);
            }
            if (prefab == null || !e.TryGetProperty("$ref", out v))
                return null;
            GameObject go = prefab;
            foreach (string part in v.GetString().Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                GameObject next = null;
                foreach (Transform child in go.transform)
                    if (next == null && child.name == part)
                        next = child.gameObject;
                if (next == null)
                    return null;
                go = next;
            }
            Type want = e.TryGetProperty("$type", out v) ? TypeByName(v.GetString()) : t;
            if (want == null || want == typeof(GameObject) || want == typeof(Object))
                return go;
            return typeof(Component).IsAssignableFrom(want) ? go.GetComponent(want) : null;
        }

        // By full name, then by simple name, among the loaded assemblies' UnityEngine.Object types.
        internal static Type TypeByName(string name)
        {
            Type found;
            if (types.TryGetValue(name, out found))
                return found;
            // Unity finds a script's class through the script asset that its serialized data
            // references, not by a type name. Here the first loaded assembly with that full name
            // wins, and failing that, the first Object subclass with that simple name. Only a type
            // that is found is cached.
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly a in assemblies)
                found = found ?? a.GetType(name);
            foreach (Assembly a in found == null ? assemblies : new Assembly[0])
            {
                Type[] all;
                try
                {
                    all = a.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    all = ex.Types;
                }
                foreach (Type t in all)
                    if (found == null && t != null && t.Name == name && typeof(Object).IsAssignableFrom(t))
                        found = t;
            }
            if (found == null)
                Debug.LogError("Asset type " + name + " not found");
            else
                types[name] = found;
            return found;
        }

        // Calls a message (no parameters) found by name up the class hierarchy; an exception is logged.
        internal static void Call(object target, string method)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, Members, null, Type.EmptyTypes, null);
                if (m == null)
                    continue;
                try
                {
                    m.Invoke(target, null);
                }
                catch (TargetInvocationException ex)
                {
                    Debug.LogException(ex.InnerException);
                }
                return;
            }
        }
    }
}
