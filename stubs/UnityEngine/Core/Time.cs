// Stand-in for Unity's UnityEngine.Time: virtual time. Each frame (Engine.Step) advances a fixed
// unscaled 1/60 s; deltaTime is that times timeScale. Nothing waits on the wall clock.
namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameSeconds = 1f / 60f;

        private static double scaledTime;
        private static double unscaledTimeTotal;
        private static int frames;
        private static float scale = 1f;
        private static float lastDelta;

        public static float time { get { return (float)scaledTime; } }

        public static float deltaTime { get { return lastDelta; } }

        public static float unscaledDeltaTime { get { return FrameSeconds; } }

        public static float realtimeSinceStartup { get { return (float)unscaledTimeTotal; } }

        public static int frameCount { get { return frames; } }

        public static float timeScale
        {
            get { return scale; }
            set
            {
                // Only negative values are rejected here; Unity also refuses values above 100, as
                // the message says.
                if (value < 0f)
                {
                    Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100.");
                    return;
                }
                scale = value;
            }
        }

        internal static void Advance()
        {
            frames++;
            lastDelta = FrameSeconds * scale;
            unscaledTimeTotal += FrameSeconds;
            scaledTime += lastDelta;
        }

        internal static void Reset()
        {
            scaledTime = 0;
            unscaledTimeTotal = 0;
            frames = 0;
            scale = 1f;
            lastDelta = FrameSeconds;
        }

        static Time()
        {
            Reset();
        }
    }
}
