// Stand-in for the Unity engine: Time (frame clock, 60 frames a second).
namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameSeconds = 1f / 60f;
        internal static float fixedTimeInternal;

        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static int frameCount { get; private set; }

        internal static void BeginFrame()
        {
            frameCount++;
            // Always exactly 1/60 here; Unity's deltaTime is the measured time since the last
            // frame.
            deltaTime = FrameSeconds;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = time = fixedTimeInternal = 0f;
            frameCount = 0;
        }
    }
}
