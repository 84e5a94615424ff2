// Stand-in for Unity (UnityEngine.Random): Unity's ranges (int max exclusive, float max inclusive) over System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);

        // 0..1, both ends included.
        public static float value => generator.Next(0, 0x1000001) / 16777216f;

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive) return generator.Next(minInclusive, maxExclusive);
            if (minInclusive == maxExclusive) return minInclusive;
            return maxExclusive + 1 + generator.Next(minInclusive - maxExclusive);
        }
    }
}
