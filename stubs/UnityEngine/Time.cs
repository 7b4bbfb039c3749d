// Stand-in for Unity's UnityEngine.Time: game-loop clocks advanced by FrameLoop.Frame (no wall clock).
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float time { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        /// <summary>
        /// Advances only when the frame loop sets it, whereas Unity's value follows the real clock
        /// even between frames.
        /// </summary>
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; internal set; }
        public static bool inFixedTimeStep { get; internal set; }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = fixedTime = unscaledTime = realtimeSinceStartup = timeSinceLevelLoad = 0;
            fixedDeltaTime = 0.02f; timeScale = 1f; frameCount = 0; inFixedTimeStep = false;
        }
    }
}
