// Stand-in for UnityEngine.Application (Unity 4 API): scene loads by name, paths from settings; see README.md.
using System;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public sealed class Application
    {
        public static string loadedLevelName { get { return Engine.levelName; } }
        /// <summary>
        /// Always true here; in Unity it is false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;

        public static NetworkReachability internetReachability
        {
            // Fixed at local-network reachability; Unity reports the device's actual connection.
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static void LoadLevel(string name)
        {
            Engine.QueueLoad(name, false);
        }

        public static void LoadLevel(int index)
        {
            LoadLevel(Engine.LevelName(index));
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            return Engine.QueueLoad(levelName, false);
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
        {
            return Engine.QueueLoad(levelName, true);
        }

        public static void Quit()
        {
            // Only logs; Unity closes the player.
            Debug.Log("Application.Quit");
        }

        public static void OpenURL(string url)
        {
            // Only logs; Unity opens the address in the system's browser.
            Debug.Log("Application.OpenURL " + url);
        }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("RH_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Path.GetTempPath(), "rh-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string dataPath
        {
            get { return Path.GetDirectoryName(ResourcesFolder.TrimEnd('/', '\\')); }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(dataPath, "StreamingAssets"); }
        }

        internal static string ResourcesFolder
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("RH_RESOURCES_PATH");
                if (!string.IsNullOrEmpty(path))
                    return Path.GetFullPath(path);
                foreach (string start in new[] { Directory.GetCurrentDirectory(), Path.GetDirectoryName(typeof(Application).Assembly.Location) })
                    for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                        if (Directory.Exists(Path.Combine(d.FullName, "Resources")))
                            return Path.Combine(d.FullName, "Resources");
                return Path.Combine(Directory.GetCurrentDirectory(), "Resources");
            }
        }
    }
}
