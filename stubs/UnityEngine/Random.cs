// Stand-in for Unity's Random (the engine is not here): the members the game's scripts call, backed by System.Random
// and seedable by the host.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        public static float value
        {
            get { return rng.Next(0, 16777217) / 16777216f; }
        }

        public static int Range(int min, int max)
        {
            if (min < max)
            {
                return rng.Next(min, max);
            }
            if (min > max)
            {
                return (int)(min - rng.NextInt64((long)min - max));
            }
            return min;
        }

        public static float Range(float min, float max)
        {
            float t = value;
            return min * t + (1f - t) * max;
        }
    }
}
