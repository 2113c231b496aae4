// Stand-in for the Unity player loop (internal): scene registry, messages, lifecycle, coroutines, invokes, destroy, loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal enum Wait { None, NextFrame, Seconds, Instruction }

        class InvokeEntry
        {
            public MonoBehaviour target;
            public string name;
            public double at;
            public float repeat;
        }

        class PendingLoad
        {
            public string name;
            public bool additive;
            public AsyncOperation op;
        }

        /// <summary>
        /// Every frame advances game time by exactly this step times Time.timeScale, where Unity
        /// measures the real elapsed frame time.
        /// </summary>
        internal const double FrameSeconds = 1.0 / 60.0;
        internal static int frame;
        internal static double time, deltaTime, realTime, levelLoadTime;
        internal static string levelName = "";
        internal static int levelIndex;
        static readonly List<string> levelNames = new List<string>();
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<PendingLoad> loads = new List<PendingLoad>();
        internal static readonly List<AsyncOperation> endOfFrameOps = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // ---- scene registry
        internal static void Register(GameObject go)
        {
            scene.Add(go);
        }

        internal static GameObject[] SceneObjects()
        {
            return scene.ToArray();
        }

        internal static void MakeAsset(GameObject go)
        {
            go.isAsset = true;
            scene.Remove(go);
            foreach (Transform t in go.transform.children)
                MakeAsset(t.gameObject);
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (GameObject go in SceneObjects())
            {
                if (go.destroyed || !go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    yield return go;
                foreach (Component c in go.components.ToArray())
                    if (type.IsInstanceOfType(c))
                        yield return c;
            }
        }

        // ---- messages (found by name, private or public, most derived type first)
        static MethodInfo[] Methods(Type type, string name)
        {
            MethodInfo[] found;
            if (methods.TryGetValue((type, name), out found))
                return found;
            found = Array.Empty<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                List<MethodInfo> list = new List<MethodInfo>();
                foreach (MethodInfo m in t.GetMethods(AnyInstance))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                        list.Add(m);
                if (list.Count > 0)
                {
                    found = list.ToArray();
                    break;
                }
            }
            methods[(type, name)] = found;
            return found;
        }

        internal static bool Call(object target, string name, object arg, out object result)
        {
            result = null;
            MethodInfo[] found = Methods(target.GetType(), name);
            if (found.Length == 0)
                return false;
            MethodInfo m = found[0];
            foreach (MethodInfo x in found)
                if (x.GetParameters().Length == (arg != null ? 1 : 0) && (arg == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
                    m = x;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                args = new[] { arg ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : pt.IsValueType ? Activator.CreateInstance(pt) : null) };
            }
            try
            {
                result = m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        internal static bool Call(object target, string name, object arg = null)
        {
            object ignored;
            return Call(target, name, arg, out ignored);
        }

        internal static bool SendTo(GameObject go, string name, object arg)
        {
            if (!go.inScene || !go.activeInHierarchy)
                return false;
            bool received = false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed && Call(c, name, arg))
                    received = true;
            return received;
        }

        internal static void SendToAll(string name, object arg)
        {
            foreach (GameObject go in SceneObjects())
                SendTo(go, name, arg);
        }

        // ---- lifecycle
        static bool IsEnabled(Component c)
        {
            Behaviour b = c as Behaviour;
            return b == null || b.enabled;
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (!c.destroyed && !c.live && IsEnabled(c) && c.owner.activeInHierarchy)
            {
                c.live = true;
                Call(c, "OnEnable");
            }
        }

        static void Disable(Component c)
        {
            if (!c.live)
                return;
            c.live = false;
            Call(c, "OnDisable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (!c.destroyed && go.activeInHierarchy)
                    Wake(c);
            foreach (Transform t in go.transform.children.ToArray())
                if (t.gameObject.activeSelf && go.activeInHierarchy)
                    Activate(t.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                Disable(c);
                StopCoroutines(c, null);
            }
            foreach (Transform t in go.transform.children.ToArray())
                if (t.gameObject.activeSelf)
                    Deactivate(t.gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.owner == null || !b.owner.inScene || !b.awoken || !b.owner.activeInHierarchy)
                return;
            if (b.enabled)
                Wake(b);
            else
                Disable(b);
        }

        static void RunStarts()
        {
            foreach (GameObject go in SceneObjects())
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.live || c.started || c.destroyed)
                        continue;
                    c.started = true;
                    object result;
                    Call(c, "Start", null, out result);
                    if (result is IEnumerator && c is MonoBehaviour)
                        StartCoroutine((MonoBehaviour)c, (IEnumerator)result, null);
                }
        }

        static void RunMessage(string name)
        {
            foreach (GameObject go in SceneObjects())
                foreach (Component c in go.components.ToArray())
                    if (c.live && c.started && !c.destroyed && Methods(c.GetType(), name).Length > 0)
                        Call(c, name);
        }

        // ---- destroy
        internal static void QueueDestroy(Object obj)
        {
            destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj, bool messages)
        {
            if (obj.destroyed)
                return;
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if (go != null)
                DestroyGameObject(go, messages && go.inScene);
            else if (c is Transform)
                Debug.LogError("Destroying the transform component is not allowed.");
            else if (c != null)
            {
                DestroyComponent(c, messages && c.owner != null && c.owner.inScene);
                if (c.owner != null)
                    c.owner.components.Remove(c);
            }
            else
                obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool messages)
        {
            if (messages)
            {
                Disable(c);
                if (c.awoken)
                    Call(c, "OnDestroy");
            }
            c.live = false;
            c.destroyed = true;
            StopCoroutines(c, null);
            invokes.RemoveAll(e => e.target == (object)c);
        }

        static void DestroyGameObject(GameObject go, bool messages)
        {
            if (go.destroyed)
                return;
            foreach (Component c in go.components.ToArray())
                DestroyComponent(c, messages);
            foreach (Transform t in go.transform.children.ToArray())
                DestroyGameObject(t.gameObject, messages);
            go.destroyed = true;
            Transform parent = go.transform.parentTransform;
            if (parent != null)
                parent.children.Remove(go.transform);
            scene.Remove(go);
        }

        static void RunDestroyQueue()
        {
            Object[] queued = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object obj in queued)
                DestroyNow(obj, true);
        }

        // ---- instantiate (deep copy of a hierarchy; serialized fields copied, references inside remapped)
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
                throw new ArgumentException("The thing you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (source == null)
            {
                Object copy = original.Clone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject root = CloneTree(source, map);
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            root.name = source.name + "(Clone)";
            if (position != null)
            {
                root.transform.localPosition = position.Value;
                root.transform.localRotation = rotation.Value;
            }
            PutInScene(root);
            if (root.activeInHierarchy)
                Activate(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name, true);
            go.tag = source.tag;
            go.layer = source.layer;
            go.selfActive = source.selfActive;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.owner = go;
                go.components.Add(copy);
                if (c is Behaviour)
                    ((Behaviour)copy).enabled = ((Behaviour)c).enabled;
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.parentTransform = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static void PutInScene(GameObject go)
        {
            go.isAsset = false;
            scene.Add(go);
            foreach (Transform t in go.transform.children)
                PutInScene(t.gameObject);
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            bool builtIn = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(AnyInstance))
                    if (builtIn || (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType)))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        // Unity's rule for what a script's field may hold to be serialized (and so copied by Instantiate).
        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsArray)
                return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return Serializable(t.GetGenericArguments()[0]);
            string assembly = t.Assembly.GetName().Name;
            return (t.IsDefined(typeof(SerializableAttribute), false) || (t.IsValueType && t.Assembly == typeof(Engine).Assembly)) && !t.IsGenericType
                && !assembly.StartsWith("System") && !assembly.StartsWith("Microsoft") && assembly != "mscorlib" && assembly != "netstandard";
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value == null || value is string)
                return value;
            if (map.TryGetValue(value, out mapped))
                return mapped;
            Type type = value.GetType();
            if (value is Object || type.IsPrimitive || type.IsEnum)
                return value;
            Array array = value as Array;
            if (array != null && array.Rank == 1)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    copy.Add(Remap(item, map));
                return copy;
            }
            if (type.IsClass && Serializable(type))
            {
                object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                map[value] = copy;
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }

        // ---- coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
                return null;
            if (owner.owner == null || !owner.owner.inScene || !owner.owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.methodName = methodName;
            co.stack.Push(routine);
            coroutines.Add(co);
            Resume(co);
            return co;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string methodName, object value)
        {
            object result;
            if (!Call(owner, methodName, value, out result))
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return StartCoroutine(owner, result as IEnumerator, methodName);
        }

        internal static void StopCoroutines(Component owner, string methodName)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == (object)owner && (methodName == null || co.methodName == methodName))
                {
                    co.finished = true;
                    coroutines.Remove(co);
                }
        }

        static void Resume(Coroutine co)
        {
            co.wait = Wait.None;
            co.waitOn = null;
            while (!co.finished)
            {
                if (co.owner == null)
                {
                    co.finished = true;
                    coroutines.Remove(co);
                    return;
                }
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                }
                if (co.finished)
                    return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                        Finish(co);
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    co.stack.Push((IEnumerator)y);
                    continue;
                }
                if (y is Coroutine && ((Coroutine)y).finished)
                    continue;
                co.waitFrame = frame;
                if (y is WaitForSeconds)
                {
                    co.wait = Wait.Seconds;
                    co.resumeAt = time + ((WaitForSeconds)y).seconds;
                }
                else if (y is YieldInstruction)
                {
                    co.wait = Wait.Instruction;
                    co.waitOn = (YieldInstruction)y;
                }
                else
                    co.wait = Wait.NextFrame;
                return;
            }
        }

        static void Finish(Coroutine co)
        {
            co.finished = true;
            coroutines.Remove(co);
            foreach (Coroutine waiting in coroutines.ToArray())
                if (waiting.waitOn == co && !waiting.finished)
                    Resume(waiting);
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.finished || co.waitFrame >= frame)
                    continue;
                if (co.wait == Wait.NextFrame || (co.wait == Wait.Seconds && time >= co.resumeAt - 1e-9)
                    || (co.wait == Wait.Instruction && !co.waitOn.KeepWaiting))
                    Resume(co);
            }
        }

        // ---- invokes
        internal static void AddInvoke(MonoBehaviour target, string name, float delay, float repeat)
        {
            invokes.Add(new InvokeEntry { target = target, name = name, at = time + delay, repeat = repeat });
        }

        internal static bool IsInvoking(MonoBehaviour target, string name)
        {
            return invokes.Exists(e => e.target == (object)target && (name == null || e.name == name));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e) || e.at > time + 1e-9)
                    continue;
                if (e.repeat > 0f)
                    e.at += e.repeat;
                else
                    invokes.Remove(e);
                if (e.target == null)
                    invokes.Remove(e);
                else if (!Call(e.target, e.name))
                    Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.name + " couldn't be called.");
            }
        }

        // ---- scene loads
        internal static AsyncOperation QueueLoad(string name, bool additive)
        {
            PendingLoad load = new PendingLoad { name = name, additive = additive, op = new AsyncOperation() };
            loads.Add(load);
            return load.op;
        }

        /// <summary>
        /// An index never loaded by name becomes "Level" plus the number, e.g. 3 gives "Level3",
        /// whereas Unity reports an error for an index missing from the build settings.
        /// </summary>
        internal static string LevelName(int index)
        {
            return index >= 0 && index < levelNames.Count ? levelNames[index] : "Level" + index;
        }

        static void RunLoads()
        {
            PendingLoad[] pending = loads.ToArray();
            loads.Clear();
            foreach (PendingLoad load in pending)
            {
                if (!load.additive)
                    foreach (GameObject go in SceneObjects())
                        if (!go.destroyed && go.transform.parentTransform == null && !go.dontDestroyOnLoad)
                            DestroyNow(go, true);
                // Only objects that outlived the unload get OnLevelWasLoaded, and this list is
                // taken before EngineHost.RaiseSceneLoaded, so anything that handler creates is
                // left out, while Unity also sends the message to the newly loaded scene's
                // objects.
                GameObject[] survivors = SceneObjects();
                if (!levelNames.Contains(load.name))
                    levelNames.Add(load.name);
                levelName = load.name;
                // The index is the order in which each name was first loaded in this run, e.g. the
                // first level is 0 and the next new name is 1, not the build-settings index Unity
                // reports.
                levelIndex = levelNames.IndexOf(load.name);
                levelLoadTime = time;
                Debug.Log("Loaded level " + load.name);
                EngineHost.RaiseSceneLoaded(load.name);
                load.op.done = true;
                foreach (GameObject go in survivors)
                    if (!go.destroyed)
                        SendTo(go, "OnLevelWasLoaded", levelIndex);
            }
        }

        // ---- the frame
        internal static void Frame()
        {
            frame++;
            deltaTime = FrameSeconds * Time.timeScale;
            time += deltaTime;
            // Real time advances by the same fixed step, unlike Unity's realtimeSinceStartup,
            // which follows the wall clock.
            realTime += FrameSeconds;
            Input.BeginFrame();
            RunStarts();
            // FixedUpdate runs exactly once per frame here and not at all while time is paused;
            // Unity runs it on its own fixed timestep, zero or more times per frame, and also
            // skips it while timeScale is zero.
            if (Time.timeScale > 0f)
                RunMessage("FixedUpdate");
            RunMessage("Update");
            RunCoroutines();
            RunInvokes();
            RunMessage("LateUpdate");
            // OnGUI runs once per frame here, after LateUpdate; Unity calls it once per GUI event,
            // so often several times a frame.
            RunMessage("OnGUI");
            RunDestroyQueue();
            foreach (AsyncOperation op in endOfFrameOps)
                op.done = true;
            endOfFrameOps.Clear();
            RunLoads();
        }

        /// <summary>
        /// Unity has no such call: it drops every object without OnDisable or OnDestroy, and
        /// returns the clock, the level list and the time scale to their starting values.
        /// </summary>
        internal static void Reset()
        {
            foreach (GameObject go in SceneObjects())
                DestroyNow(go, false);
            scene.Clear();
            destroyQueue.Clear();
            foreach (Coroutine co in coroutines)
                co.finished = true;
            coroutines.Clear();
            invokes.Clear();
            loads.Clear();
            endOfFrameOps.Clear();
            levelNames.Clear();
            levelName = "";
            levelIndex = 0;
            frame = 0;
            time = deltaTime = realTime = levelLoadTime = 0;
            Time.timeScale = 1f;
        }
    }
}
