// Stand-in for UnityEngine.GameObject (Unity 4 API): plain, deterministic; see README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        internal bool dontDestroyOnLoad;
        internal bool selfActive = true;
        Transform cachedTransform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool asAsset)
        {
            this.name = name;
            isAsset = asAsset;
            cachedTransform = new Transform();
            cachedTransform.owner = this;
            components.Add(cachedTransform);
            if (!asAsset)
                Engine.Register(this);
        }

        internal static GameObject NewAsset(string name)
        {
            return new GameObject(name, true);
        }

        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws for a tag that is not
        /// defined in the tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get { return cachedTransform; } }

        internal bool inScene
        {
            get { return !destroyed && !isAsset; }
        }

        public bool activeSelf
        {
            get { return selfActive; }
        }

        public bool activeInHierarchy
        {
            get { return activeChain && !isAsset; }
        }

        // Active up the hierarchy, for a prefab asset too.
        internal bool activeChain
        {
            get
            {
                for (Transform t = cachedTransform; t != null; t = t.parent)
                    if (!t.gameObject.selfActive)
                        return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (value == selfActive)
                return;
            bool was = activeInHierarchy;
            selfActive = value;
            if (inScene && was != activeInHierarchy)
            {
                if (value)
                    Engine.Activate(this);
                else
                    Engine.Deactivate(this);
            }
        }

        public Component AddComponent(Type componentType)
        {
            // Only the first type of each RequireComponent is added, and abstract types are
            // skipped without notice. Unity adds every type the attribute lists.
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (req.m_Type0 != null && !req.m_Type0.IsAbstract && GetComponent(req.m_Type0) == null)
                    AddComponent(req.m_Type0);
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.owner = this;
            components.Add(c);
            if (inScene && activeInHierarchy)
                Engine.Wake(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T GetComponent<T>() where T : Component
        {
            return GetComponent(typeof(T)) as T;
        }

        internal Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            Collect(type, false, true, list);
            return list.ToArray();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return Convert<T>(GetComponents(typeof(T)));
        }

        internal Component GetComponentInChildren(Type type)
        {
            List<Component> list = new List<Component>();
            Collect(type, true, false, list);
            return list.Count > 0 ? list[0] : null;
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponentInChildren(typeof(T)) as T;
        }

        internal Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> list = new List<Component>();
            Collect(type, true, includeInactive, list);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            return Convert<T>(GetComponentsInChildren(typeof(T), includeInactive));
        }

        void Collect(Type type, bool children, bool includeInactive, List<Component> list)
        {
            if (children && !includeInactive && !activeChain)
                return;
            foreach (Component c in components)
                if (type.IsInstanceOfType(c))
                    list.Add(c);
            if (children)
                foreach (Transform child in cachedTransform.children)
                    child.gameObject.Collect(type, true, includeInactive, list);
        }

        static T[] Convert<T>(Component[] all) where T : Component
        {
            T[] result = new T[all.Length];
            for (int i = 0; i < all.Length; i++)
                result[i] = (T)all[i];
            return result;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Engine.SendTo(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Broadcast(methodName, parameter) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            BroadcastMessage(methodName, null, options);
        }

        bool Broadcast(string methodName, object parameter)
        {
            bool received = Engine.SendTo(this, methodName, parameter);
            foreach (Transform child in cachedTransform.children.ToArray())
                if (child.gameObject.activeSelf)
                    received |= child.gameObject.Broadcast(methodName, parameter);
            return received;
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject go in Engine.SceneObjects())
                {
                    if (go.transform.parent != null || go.name != rootName)
                        continue;
                    Transform t = slash < 0 ? go.transform : go.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy)
                        return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in Engine.SceneObjects())
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.SceneObjects())
                if (go.tag == tag && go.activeInHierarchy)
                    return go;
            return null;
        }

        /// <summary>
        /// An undefined tag simply matches nothing here and gives an empty array, whereas Unity
        /// throws for it.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Engine.SceneObjects())
                if (go.tag == tag && go.activeInHierarchy)
                    list.Add(go);
            return list.ToArray();
        }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
    }
}
