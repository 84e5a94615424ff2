// Stand-in for Unity (UnityEngine.Time): simulated, deterministic time that advances with each EngineLoop.Frame.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Unity exposes fixedDeltaTime as a public property that can be set; here it is an
        /// internal constant of 0.02 seconds.
        /// </summary>
        internal const float fixedDeltaTime = 0.02f;
        internal static double timeNow, realNow, fixedNow;
        internal static bool inFixedStep;
        static float delta, unscaledDelta;

        public static float time => (float)(inFixedStep ? fixedNow : timeNow);
        public static float deltaTime => inFixedStep ? fixedDeltaTime : delta;
        public static float unscaledDeltaTime => unscaledDelta;
        public static float realtimeSinceStartup => (float)realNow;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDelta = dt;
            delta = dt * timeScale;
            timeNow += delta;
            realNow += dt;
        }

        internal static void Reset()
        {
            timeNow = realNow = fixedNow = 0;
            delta = unscaledDelta = 0f;
            frameCount = 0;
            timeScale = 1f;
            inFixedStep = false;
        }
    }
}
