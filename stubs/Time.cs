// Stand-in for the Unity engine: Time, in simulated frames of 1/60 s.
namespace UnityEngine
{
    public static class Time
    {
        private const float frameStep = 1f / 60f;
        private static float _timeScale = 1f;
        internal static double timeD;
        internal static double unscaledTimeD;

        public static float timeScale { get { return _timeScale; } set { _timeScale = value < 0 ? 0 : value; } }
        public static float deltaTime { get; private set; }
        public static float time { get { return (float)timeD; } }
        public static float unscaledTime { get { return (float)unscaledTimeD; } }
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            // Every frame here is a fixed 1/60 s scaled by timeScale; Unity measures the real time
            // between frames.
            deltaTime = frameStep * _timeScale;
            unscaledTimeD += frameStep;
            timeD += (double)frameStep * _timeScale;
        }

        internal static void Reset()
        {
            _timeScale = 1f;
            timeD = 0;
            unscaledTimeD = 0;
            deltaTime = 0;
            frameCount = 0;
        }
    }
}
