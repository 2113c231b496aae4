// Stand-in for UnityEngine's audio (AudioClip, AudioSource, AudioListener, AudioSettings; Unity 4 API): silent, plays for the clip's length in simulated time; see README.md.
using System;
using System.Text;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }

        public float length { get; private set; }
        internal int frequency { get; private set; }

        // Length from the WAV header: the "fmt " chunk's rate and block size, the "data" chunk's size.
        internal static AudioClip FromWav(byte[] d, string name)
        {
            var clip = new AudioClip { name = name, frequency = 44100 };
            int blockAlign = 0;
            for (int i = 12; d.Length >= 12 && i + 8 <= d.Length; )
            {
                string id = Encoding.ASCII.GetString(d, i, 4);
                int size = BitConverter.ToInt32(d, i + 4);
                if (id == "fmt " && i + 22 <= d.Length)
                {
                    clip.frequency = BitConverter.ToInt32(d, i + 12);
                    blockAlign = BitConverter.ToInt16(d, i + 20);
                }
                else if (id == "data" && blockAlign > 0 && clip.frequency > 0)
                {
                    clip.length = (float)(size / blockAlign) / clip.frequency;
                }
                i += 8 + size + (size & 1);
            }
            return clip;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public int priority = 128;

        bool playing;
        double start;
        float held;
        double oneShotEnd = double.MinValue;

        float Length { get { return clip != null ? clip.length : 0f; } }

        // Position in the clip on the audio clock; a clip that is not looping stops at its end.
        float Position
        {
            get
            {
                if (!playing)
                    return held;
                double p = (AudioListener.Clock - start) * pitch;
                if (p < 0)
                    return 0f;
                if (loop && Length > 0f)
                    return (float)(p % Length);
                if (p < Length)
                    return (float)p;
                playing = false;
                held = 0f;
                return 0f;
            }
        }

        public bool isPlaying
        {
            get
            {
                float unused = Position;
                return playing || AudioListener.Clock < oneShotEnd;
            }
        }

        public float time
        {
            get { return Position; }
            set
            {
                if (playing)
                    start = AudioListener.Clock - value / pitch;
                else
                    held = value;
            }
        }

        public int timeSamples { get { return clip != null ? (int)(time * clip.frequency) : 0; } }

        void StartAt(double clock)
        {
            if (clip == null)
                return;
            start = clock;
            playing = true;
        }

        // Restarts a playing clip; otherwise starts from the paused or set time.
        public void Play()
        {
            float from = Position;
            StartAt(AudioListener.Clock - (playing ? 0f : from) / pitch);
        }

        public void PlayDelayed(float delay) { StartAt(AudioListener.Clock + delay); }

        public void PlayScheduled(double dspTime) { StartAt(AudioListener.Clock + (dspTime - AudioSettings.dspTime)); }

        public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }

        /// <summary>
        /// volumeScale is ignored here and nothing is heard, while in Unity it scales that shot's
        /// volume. The shot only keeps isPlaying true for the clip's length divided by pitch.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            if (c != null)
                oneShotEnd = Math.Max(oneShotEnd, AudioListener.Clock + c.length / pitch);
        }

        public void Pause()
        {
            held = Position;
            playing = false;
        }

        public void Stop()
        {
            playing = false;
            held = 0f;
            oneShotEnd = double.MinValue;
        }

        void OnEnable()
        {
            if (playOnAwake)
                Play();
        }

        void OnDisable() { Stop(); }
    }

    public sealed class AudioListener : Behaviour
    {
        static bool paused;
        static double pausedAt, pausedTotal;

        public static float volume = 1f;

        public static bool pause
        {
            get { return paused; }
            set
            {
                if (value == paused)
                    return;
                if (value)
                    pausedAt = AudioSettings.dspTime;
                else
                    pausedTotal += AudioSettings.dspTime - pausedAt;
                paused = value;
            }
        }

        // The sources' clock: unscaled simulated seconds, held while the listener is paused.
        internal static double Clock { get { return (paused ? pausedAt : AudioSettings.dspTime) - pausedTotal; } }

        internal static void Reset()
        {
            paused = false;
            pausedAt = pausedTotal = 0;
            volume = 1f;
        }
    }

    public static class AudioSettings
    {
        /// <summary>
        /// Unity's dspTime counts the samples its audio system has processed. This stub uses
        /// realtimeSinceStartup instead, so the clock that the sources follow is real time.
        /// </summary>
        public static double dspTime { get { return Time.realtimeSinceStartup; } }
    }
}
