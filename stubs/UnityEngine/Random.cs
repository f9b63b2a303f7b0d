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

    }
}
