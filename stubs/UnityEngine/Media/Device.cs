// Stand-in for UnityEngine's device bridges (SystemInfo, AndroidJavaObject/Class, Social.localUser; Unity 4 API): answers from this machine, else as the engine does off the device; see README.md.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class SystemInfo
    {
        // Stable per machine: the SHA-1 of the machine name, as lower-case hex.
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
        }
    }

    // There is no Java VM here. A Java class that has a device-side stand-in (a C# class whose full name is the
    // Java class name, under stubs/Plugins/Android/) answers through it by reflection; any other constructs and
    // answers default, as the engine does off the device.
    public class AndroidJavaObject
    {
        readonly Type type;
        readonly object target;

        public AndroidJavaObject(string className, params object[] args)
        {
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                type = type ?? a.GetType(className);
            if (type != null && !(this is AndroidJavaClass))
                target = Activator.CreateInstance(type, args);
        }

        internal AndroidJavaObject(object target) { this.target = target; type = target.GetType(); }

        object Invoke(string methodName, object[] args)
        {
            System.Reflection.MethodInfo m = type == null ? null : type.GetMethod(methodName);
            return m == null ? null : m.Invoke(m.IsStatic ? null : target, args);
        }

        static T As<T>(object value)
        {
            if (value != null && typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(value);
            return value == null ? default(T) : (T)value;
        }

        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return As<T>(Invoke(methodName, args)); }
        public T GetStatic<T>(string fieldName)
        {
            System.Reflection.PropertyInfo p = type == null ? null : type.GetProperty(fieldName);
            return As<T>(p == null ? null : p.GetValue(null));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class Social
    {
        internal static LocalUser user = new LocalUser();

        public static ILocalUser localUser { get { return user; } }
    }

    // The engine's local (off-device) social platform: signing in always succeeds.
    sealed class LocalUser : ILocalUser
    {
        Texture2D picture;

        public bool authenticated { get; private set; }
        public Texture2D image { get { return picture ?? (picture = new Texture2D()); } }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            if (callback != null)
                callback(true);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        Texture2D image { get; }
        void Authenticate(Action<bool> callback);
    }
}
