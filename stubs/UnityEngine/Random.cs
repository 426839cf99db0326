// Stand-in for UnityEngine (Unity engine): Random, on a seeded System.Random so that runs repeat.
using System;

namespace UnityEngine
{
    public static class Random
    {
        internal const int DefaultSeed = 12345;
        static System.Random generator = new System.Random(DefaultSeed);
        static int lastSeed = DefaultSeed;

        public static void InitState(int seed)
        {
            lastSeed = seed;
            generator = new System.Random(seed);
        }

        [Obsolete("Use Random.InitState")]
        public static int seed
        {
            get { return lastSeed; }
            set { InitState(value); }
        }

        // [0, 1], both included
        public static float value { get { return (float)(generator.Next(0, 0x1000001) / (double)0x1000000); } }

        // both included
        public static float Range(float min, float max) { return min + (max - min) * value; }

        // max excluded (min if max <= min)
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
    }
}
