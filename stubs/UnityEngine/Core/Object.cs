// Stand-in for UnityEngine.Object (Unity 4 API): plain, deterministic; see README.md.
using System;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal int instanceId = ++lastId;
        internal bool destroyed;
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public HideFlags hideFlags { get; set; }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            return ((object)o != null || other == null) && this == o;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        internal Object Clone()
        {
            Object copy = (Object)MemberwiseClone();
            copy.instanceId = ++lastId;
            return copy;
        }

        static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
                return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static void Destroy(Object obj)
        {
            if (Destroyable(obj))
                Engine.QueueDestroy(obj);
        }

        /// <summary>
        /// Unity also has DestroyImmediate(obj, allowDestroyingAssets), but this stub has no such
        /// overload, so an asset's GameObject is never destroyed here and only gets the error
        /// logged in Destroyable.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            if (Destroyable(obj))
                Engine.DestroyNow(obj, true);
        }

        static bool Destroyable(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj is Component c ? c.gameObject : null);
            if (go != null && go.isAsset)
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
            return !IsNull(obj) && (go == null || !go.isAsset);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component c ? c.gameObject : null);
            if (go != null)
                go.dontDestroyOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            return Engine.Instantiate(original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Instantiate(original, position, rotation);
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Engine.FindObjects(type))
                return o;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }
    }

    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSave = 4,
        NotEditable = 8,
        HideAndDontSave = 13
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }
}
