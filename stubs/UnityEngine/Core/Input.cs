// Stand-in for UnityEngine.Input, Touch, TouchPhase and KeyCode (Unity 4 API): input injected by EngineHost; see README.md.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        internal int m_FingerId;
        internal Vector2 m_Position;
        internal TouchPhase m_Phase;

        public int fingerId { get { return m_FingerId; } }
        public Vector2 position { get { return m_Position; } }
        public TouchPhase phase { get { return m_Phase; } }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public sealed class Input
    {
        internal class FrameInput
        {
            public readonly List<Touch> touches = new List<Touch>();
            public readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
            public Collider hit;
        }

        static readonly List<FrameInput> queue = new List<FrameInput>();
        static FrameInput current = new FrameInput();
        static HashSet<KeyCode> released = new HashSet<KeyCode>();

        internal static FrameInput Next(int frames)
        {
            while (queue.Count <= frames)
                queue.Add(new FrameInput());
            return queue[frames];
        }

        internal static void AddTouch(int frames, Vector2 position, TouchPhase phase, Collider hit)
        {
            FrameInput f = Next(frames);
            // The finger id is the touch's index within its own frame. Unlike Unity, it does not
            // follow one finger from frame to frame.
            f.touches.Add(new Touch { m_FingerId = f.touches.Count, m_Position = position, m_Phase = phase });
            if (hit != null)
                f.hit = hit;
        }

        internal static void BeginFrame()
        {
            released = current.keys;
            current = queue.Count > 0 ? queue[0] : new FrameInput();
            if (queue.Count > 0)
                queue.RemoveAt(0);
        }

        internal static void Reset()
        {
            queue.Clear();
            current = new FrameInput();
            released = new HashSet<KeyCode>();
        }

        internal static Collider TouchedCollider
        {
            get { return current.hit; }
        }

        public static int touchCount { get { return current.touches.Count; } }
        public static Touch[] touches { get { return current.touches.ToArray(); } }

        public static bool GetKeyDown(KeyCode key)
        {
            return current.keys.Contains(key);
        }

        /// <summary>
        /// Keys held in the previous frame read as released now, so an injected key is always a
        /// one-frame tap. Unity reports key up only when the key is let go.
        /// </summary>
        public static bool GetKeyUp(KeyCode key)
        {
            return released.Contains(key);
        }
    }
}
