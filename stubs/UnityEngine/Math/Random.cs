// Stands in for UnityEngine.Random: one seeded System.Random, so InitState(seed) repeats a run exactly.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random(0);

        public static void InitState(int seed) => rng = new System.Random(seed);

        // Both ends included, as in Unity.
        public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);

        public static float Range(float min, float max) => min + (max - min) * value;

        // The upper end is excluded; if max <= min, as in Unity, the value lies in (max, min].
        public static int Range(int min, int max) =>
            max > min ? min + rng.Next(max - min) : max < min ? min - rng.Next(min - max) : min;
    }
}
