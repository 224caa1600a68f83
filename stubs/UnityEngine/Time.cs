// Stand-in for Unity: UnityEngine.Time. Simulated time: a frame is 1/60 s, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now;

        public static float deltaTime { get; internal set; }

        public static float time => (float)now;

        public static float timeScale { get; set; } = 1f;

        public static float fixedDeltaTime => 0.02f;

        public static int frameCount { get; internal set; }
    }
}
