// Stand-in for Unity's UnityEngine.Random: Range on a seedable generator (InitState / seed).
namespace UnityEngine
{
    public static class Random
    {
        private static int currentSeed = System.Environment.TickCount;
        private static System.Random generator = new System.Random(currentSeed);

        public static void InitState(int seed)
        {
            currentSeed = seed;
            generator = new System.Random(seed);
        }

        public static int seed
        {
            get { return currentSeed; }
            set { InitState(value); }
        }

        // The max is excluded; a range with max <= min gives min.
        public static int Range(int min, int max)
        {
            if (max <= min)
                return min;
            return generator.Next(min, max);
        }

        // Both ends are included.
        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }

        public static float value { get { return (float)generator.NextDouble(); } }
    }
}
