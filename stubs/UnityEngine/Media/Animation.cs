// Stand-in for UnityEngine's legacy Animation, AnimationState, AnimationClip, AnimationEvent, WrapMode and Animator (Unity 4 API): clips run for their length in simulated time; see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public sealed class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public sealed class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        public float length { get; private set; }
        public WrapMode wrapMode { get; set; }

        public void AddEvent(AnimationEvent e) { events.Add(new AnimationEvent { functionName = e.functionName, time = e.time }); }
    }

    public sealed class AnimationState
    {
        readonly Animation owner;
        bool on;
        float t0, at, prev, rate = 1f;

        internal AnimationState(Animation owner, AnimationClip clip, string name)
        {
            this.owner = owner;
            this.clip = clip;
            this.name = name;
        }

        public AnimationClip clip { get; private set; }
        public string name { get; private set; }
        public WrapMode wrapMode;
        public float length { get { return clip.length; } }

        WrapMode Mode
        {
            get
            {
                if (wrapMode != WrapMode.Default)
                    return wrapMode;
                return clip.wrapMode != WrapMode.Default ? clip.wrapMode : owner.wrapMode;
            }
        }

        bool Ends { get { WrapMode m = Mode; return m != WrapMode.Loop && m != WrapMode.PingPong && m != WrapMode.ClampForever; } }

        float Raw { get { return on ? t0 + (Time.time - at) * rate : t0; } }

        // A clip that plays once stops and rewinds when it reaches its end.
        bool Running
        {
            get
            {
                if (on && Ends && Raw >= length)
                {
                    on = false;
                    t0 = 0f;
                }
                return on;
            }
        }

        void Rebase()
        {
            t0 = Running ? Raw : t0;
            at = Time.time;
        }

        public float time
        {
            get
            {
                if (!Running)
                    return t0;
                float r = Raw, len = length;
                if (len <= 0f || Mode == WrapMode.ClampForever)
                    return Math.Min(r, len);
                if (Mode == WrapMode.Loop)
                    return r % len;
                if (Mode == WrapMode.PingPong)
                    return (r % (2 * len)) < len ? r % len : len - r % len;
                return r;
            }
            set
            {
                t0 = value;
                at = Time.time;
                prev = value;
            }
        }

        public float speed
        {
            get { return rate; }
            set
            {
                Rebase();
                rate = value;
            }
        }

        public bool enabled
        {
            get { return Running; }
            set
            {
                if (value && !Running)
                {
                    at = Time.time;
                    prev = t0 - 1e-4f;
                }
                else
                {
                    Rebase();
                }
                on = value;
            }
        }

        internal void Stop()
        {
            on = false;
            t0 = 0f;
        }

        // Once a frame: sends the clip's events whose time was passed since the last frame.
        internal void Tick()
        {
            if (!on)
                return;
            float a = prev, b = Raw, len = length;
            prev = b;
            bool loops = !Ends && len > 0f;
            foreach (AnimationEvent e in clip.events.ToArray())
            {
                // For a looping clip, the event's latest repeat up to now.
                double t = loops ? e.time + Math.Floor((b - e.time) / len) * len : e.time;
                // Each passed event goes out through SendMessage with a null argument and no error
                // when nothing receives it, whereas Unity passes the event's own parameter and
                // logs an error for an event with no receiver.
                if (t >= e.time && t > a && t <= b)
                    owner.gameObject.SendMessage(e.functionName, null, SendMessageOptions.DontRequireReceiver);
            }
            bool unused = Running;
        }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        static readonly ConditionalWeakTable<Animation, List<AnimationState>> runtime = new ConditionalWeakTable<Animation, List<AnimationState>>();

        public bool playAutomatically = true;
        public WrapMode wrapMode;
        [SerializeField]
        AnimationClip[] animations;
        [SerializeField]
        AnimationClip defaultClip;

        // The states are built from the serialized clips on first use (so a copy builds its own).
        List<AnimationState> States
        {
            get
            {
                List<AnimationState> s;
                if (runtime.TryGetValue(this, out s))
                    return s;
                s = new List<AnimationState>();
                runtime.Add(this, s);
                foreach (AnimationClip c in animations ?? new AnimationClip[0])
                    Add(s, c, c == null ? null : c.name);
                Add(s, defaultClip, defaultClip == null ? null : defaultClip.name);
                return s;
            }
        }

        void Add(List<AnimationState> s, AnimationClip c, string name)
        {
            if (c != null && s.Find(x => x.name == name) == null)
                s.Add(new AnimationState(this, c, name));
        }

        public AnimationClip clip
        {
            get { return defaultClip; }
            set
            {
                defaultClip = value;
                List<AnimationState> s;
                if (value != null && runtime.TryGetValue(this, out s))
                    Add(s, value, value.name);
            }
        }

        public AnimationState this[string name] { get { return States.Find(x => x.name == name); } }

        public bool isPlaying { get { return States.Exists(x => x.enabled); } }

        public void AddClip(AnimationClip c, string name)
        {
            Add(States, c, name);
            var list = new List<AnimationClip>(animations ?? new AnimationClip[0]);
            list.Add(c);
            animations = list.ToArray();
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = this[name];
            return s != null ? s.clip : null;
        }

        public bool Play() { return defaultClip != null && Play(defaultClip.name); }

        // Stops the other clips; a clip already playing goes on without rewinding, as in Unity.
        public bool Play(string name)
        {
            AnimationState st = this[name];
            if (st == null)
            {
                Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState s in States)
                if (s != st)
                    s.Stop();
            st.enabled = true;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState s in States)
                s.Stop();
        }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            if (s != null)
                s.Stop();
        }

        public void Rewind()
        {
            foreach (AnimationState s in States)
                s.time = 0f;
        }

        public IEnumerator GetEnumerator() { return States.ToArray().GetEnumerator(); }

        void OnEnable()
        {
            if (playAutomatically && defaultClip != null)
                Play();
        }

        void Update()
        {
            foreach (AnimationState s in States.ToArray())
                s.Tick();
        }
    }

    /// <summary>
    /// Unlike Unity's Animator, no controller or state machine runs here: SetTrigger and SetFloat
    /// only store a value under the name, and GetBool reads it back.
    /// </summary>
    public sealed class Animator : Behaviour
    {
        static readonly ConditionalWeakTable<Animator, Dictionary<string, object>> values = new ConditionalWeakTable<Animator, Dictionary<string, object>>();

        Dictionary<string, object> Values { get { return values.GetValue(this, a => new Dictionary<string, object>()); } }

        // A trigger stays set (there is no state machine to consume it).
        public void SetTrigger(string name) { Values[name] = true; }
        public void SetFloat(string name, float value) { Values[name] = value; }

        /// <summary>
        /// This stub has no SetBool, so only a name set by SetTrigger reads true; an unknown name
        /// gives false with no warning, whereas Unity logs that the parameter does not exist.
        /// </summary>
        public bool GetBool(string name)
        {
            object v;
            return Values.TryGetValue(name, out v) && v is bool && (bool)v;
        }
    }
}
