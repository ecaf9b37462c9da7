// Stand-in for the Unity engine: Time (frame clock, 60 frames a second).
namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameSeconds = 1f / 60f;
        internal static float fixedTimeInternal;
        static float scale = 1f;

        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get; private set; }

        internal static void BeginFrame()
        {
            frameCount++;
            deltaTime = FrameSeconds * scale;
            time += deltaTime;
            realtimeSinceStartup += FrameSeconds;
        }

        internal static void Reset()
        {
            deltaTime = time = realtimeSinceStartup = fixedTimeInternal = 0f;
            frameCount = 0; scale = 1f; fixedDeltaTime = 0.02f;
        }
    }
}
