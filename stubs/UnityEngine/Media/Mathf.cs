// Stand-in for UnityEngine.Mathf and UnityEngine.Random (Unity 4 API): plain, Random seeded and deterministic; see README.md.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static float Round(float f) { return (float)Math.Round(f); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Clamp01(float f) { return f < 0f ? 0f : f > 1f ? 1f : f; }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
    }

    public static class Random
    {
        static int s;
        static System.Random rng = new System.Random(0);

        public static int seed
        {
            get { return s; }
            set { s = value; rng = new System.Random(value); }
        }

        // min inclusive, max exclusive, as Unity's int overload.
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

        /// <summary>
        /// Max is reached here only through float rounding, since NextDouble stays below 1; Unity's
        /// float Range can return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }
}
