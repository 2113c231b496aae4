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

    // There is no Java VM off the device: construction works, calls do nothing and answer default.
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public T GetStatic<T>(string fieldName) { return default(T); }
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
