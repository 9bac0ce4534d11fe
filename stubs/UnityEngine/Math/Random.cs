// Stand-in for the Unity engine (not Unity's code): written from the game's calls.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random _rng = new System.Random();

        internal static void Reseed(int seed) { _rng = new System.Random(seed); }

        // The int form excludes max; the float form includes both ends.
        public static int Range(int min, int max) { return max > min ? _rng.Next(min, max) : min; }

        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(_rng.Next() / (double)(int.MaxValue - 1));
        }
    }
}
