// Stand-in for UnityEngine (Unity engine): Time, on a fixed step of 1/30 s per frame so that runs repeat.
namespace UnityEngine
{
    public static class Time
    {
        const float Step = 1f / 30f;

        static double scaled, real;
        static int frames;
        static float scale = 1f;

        internal static void Reset()
        {
            scaled = real = 0;
            frames = 0;
            scale = 1f;
        }

        // at the end of each frame
        internal static void Advance()
        {
            frames++;
            // Unity reads a clock for real time. Here realtimeSinceStartup and unscaledTime follow
            // the frame count at 30 frames per second, so frame 45 reports 1.5 s.
            real = frames / 30.0;
            scaled += Step * (double)scale;
        }

        internal static double timeAsDouble { get { return scaled; } }
        internal static double realtimeSinceStartupAsDouble { get { return real; } }

        public static float time { get { return (float)scaled; } }
        public static float unscaledTime { get { return (float)real; } }
        public static float realtimeSinceStartup { get { return (float)real; } }
        public static float deltaTime { get { return Step * scale; } }
        public static float unscaledDeltaTime { get { return Step; } }
        public static int frameCount { get { return frames; } }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }
    }
}
