// Stand-in for UnityEngine.Time and Screen (Unity 4 API): simulated 1/60 s frames; see README.md.
namespace UnityEngine
{
    public sealed class Time
    {
        static float scale = 1f;

        public static float time { get { return (float)Engine.time; } }
        public static float deltaTime { get { return (float)Engine.deltaTime; } }
        public static float realtimeSinceStartup { get { return (float)Engine.realTime; } }
        public static float timeSinceLevelLoad { get { return (float)(Engine.time - Engine.levelLoadTime); } }
        public static int frameCount { get { return Engine.frame; } }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value; }
        }
    }

    public sealed class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720, unlike Unity, which reports the actual screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout { get; set; } = -2;
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}
