// Stand-in for Unity's UnityEngine.Mathf and UnityEngine.Random (seeded, so runs repeat after Engine.Reset).
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;

        public static float Abs(float f) => Math.Abs(f);
        public static float Exp(float power) => (float)Math.Exp(power);
        public static float Floor(float f) => (float)Math.Floor(f);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
        public static float Clamp01(float value) => Clamp(value, 0f, 1f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    }

    public static class Random
    {
        static System.Random s_Random = new System.Random(0);

        public static void InitState(int seed)
        {
            s_Random = new System.Random(seed);
        }

        /// <summary>
        /// A float in [min, max] (both ends included).
        /// </summary>
        public static float Range(float min, float max) => min + (float)s_Random.NextDouble() * (max - min);

        /// <summary>
        /// An int in [min, max) (max excluded); min when max &lt;= min.
        /// </summary>
        public static int Range(int min, int max) => max <= min ? min : s_Random.Next(min, max);
    }
}
