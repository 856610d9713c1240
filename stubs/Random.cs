// Stand-in for the Unity engine: the Random number source. Written for this project, with only the members its scripts call.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }

        // max excluded; min when max <= min.
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

        // Both ends included.
        public static float Range(float min, float max) { return min + (max - min) * value; }

        // 0..1, both ends included (24-bit steps, exact in a float).
        public static float value { get { return rng.Next(0, (1 << 24) + 1) / (float)(1 << 24); } }

        public static Vector3 onUnitSphere
        {
            get
            {
                double z = rng.NextDouble() * 2.0 - 1.0, phi = rng.NextDouble() * 2.0 * Math.PI;
                double r = Math.Sqrt(1.0 - z * z);
                return new Vector3((float)(r * Math.Cos(phi)), (float)(r * Math.Sin(phi)), (float)z);
            }
        }

        public static Vector3 insideUnitSphere { get { return onUnitSphere * (float)Math.Cbrt(value); } }

        // Uniform over rotations (Shoemake's method).
        public static Quaternion rotation
        {
            get
            {
                double u1 = rng.NextDouble(), u2 = rng.NextDouble() * 2.0 * Math.PI, u3 = rng.NextDouble() * 2.0 * Math.PI;
                double a = Math.Sqrt(1.0 - u1), b = Math.Sqrt(u1);
                return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)),
                                      (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
            }
        }
    }
}
