// Stand-in for UnityEngine.Time (Unity's engine is not available here): game time advanced by the player loop.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        private static readonly Stopwatch realtime = Stopwatch.StartNew();
        private static float scale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get; private set; }
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        /// <summary>Seconds since the start; the player loop's frames move it on as well as the clock.</summary>
        public static float realtimeSinceStartup
        {
            get { return (float)realtime.Elapsed.TotalSeconds + unscaledTime; }
        }

        public static double timeAsDouble
        {
            get { return time; }
        }

        internal static void Advance(float _realDelta)
        {
            frameCount++;
            unscaledDeltaTime = _realDelta;
            unscaledTime += _realDelta;
            deltaTime = _realDelta * scale;
            time += deltaTime;
            fixedTime = time;
        }
    }
}
