// Stand-in for the Unity engine: the Mathf maths helpers. Written for this project, with only the members its scripts call.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI * 2f / 360f;

        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static float LerpAngle(float a, float b, float t)
        {
            float delta = (b - a) % 360f;   // the turn from a to b, taken the short way round
            if (delta > 180f) delta -= 360f;
            if (delta < -180f) delta += 360f;
            return a + delta * Clamp01(t);
        }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp01(float value) { return value < 0f ? 0f : value > 1f ? 1f : value; }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }   // .5 goes to the even number, as in Unity
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
    }
}
