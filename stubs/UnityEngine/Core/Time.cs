// Stand-in for UnityEngine.Time: driven by the stand-in's frame loop (EngineHost).
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float unscaledDeltaTime { get; internal set; }
        public static float deltaTime => unscaledDeltaTime * timeScale;
        public static float smoothDeltaTime => deltaTime;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup => unscaledTime;
        public static double timeAsDouble => time;
        public static double unscaledTimeAsDouble => unscaledTime;
        public static float timeSinceLevelLoad => time - EngineHost.LevelLoadTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime => fixedDeltaTime;
        public static float fixedTime => time;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static int frameCount { get; internal set; }
        public static bool inFixedTimeStep => false;
    }
}
