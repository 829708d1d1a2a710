// Stand-in for Unity's UnityEngine.Random (one shared System.Random; InitState makes runs repeatable).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();

        /// <summary>
        /// Runs repeat for a seed, but the numbers differ from Unity's own generator.
        /// </summary>
        public static void InitState(int seed) { rng = new System.Random(seed); }

        // In [0, 1], both ends included.
        public static float value => (float)(rng.Next() / (double)(int.MaxValue - 1));

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive > minInclusive) return rng.Next(minInclusive, maxExclusive);
            if (maxExclusive < minInclusive) return minInclusive - rng.Next(minInclusive - maxExclusive);
            return minInclusive;
        }

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;
    }
}
