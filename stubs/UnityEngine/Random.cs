// Stand-in for Unity: UnityEngine.Random. Seeded anew by Engine.Reset, so runs repeat.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random();

        /// <summary>
        /// The upper bound is exclusive.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive);
        }

        internal static void Reset()
        {
            generator = new System.Random(0);
        }
    }
}
