// Stand-in for UnityEngine.Random: a seedable pseudo-random generator (System.Random underneath).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random();

        /// <summary>Restarts the sequence from a seed: the same seed gives the same numbers.</summary>
        public static void InitState(int seed) => generator = new System.Random(seed);

        /// <summary>A number in [0, 1] (both ends included, as Unity's).</summary>
        public static float value => (float)(generator.Next(0, 16777217) / 16777216.0);

        /// <summary>A float in [min, max].</summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

        /// <summary>An int in [min, max); min when the range is empty.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive)
            {
                return minInclusive;
            }
            return generator.Next(minInclusive, maxExclusive);
        }
    }
}
