// Stand-in for the Unity engine (UnityEngine): Time, which runs on the player's frames (a fixed step each frame).
namespace UnityEngine
{
    /// <summary>Each frame advances by Host.FrameStep seconds of real time; game time by that times timeScale.
    /// Inside FixedUpdate, time and deltaTime are the fixed step's, as in Unity.</summary>
    public class Time
    {
        internal static float s_Time, s_FixedTime, s_UnscaledTime, s_Realtime;
        internal static float s_DeltaTime = 1f / 30f, s_UnscaledDeltaTime = 1f / 30f;
        internal static int s_FrameCount;
        internal static bool s_InFixedStep;
        private static float s_TimeScale = 1f, s_FixedDeltaTime = 0.02f;

        public static float time { get { return s_InFixedStep ? s_FixedTime : s_Time; } }

        public static float deltaTime { get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; } }

        public static float unscaledTime { get { return s_UnscaledTime; } }

        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }

        public static float realtimeSinceStartup { get { return s_Realtime; } }

        public static int frameCount { get { return s_FrameCount; } }

        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = value < 0.0001f ? 0.0001f : value; }
        }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        /// <summary>The end of a frame: the next frame's time values.</summary>
        internal static void Advance(float step)
        {
            s_UnscaledDeltaTime = step;
            s_DeltaTime = step * s_TimeScale;
            s_Time += s_DeltaTime;
            s_UnscaledTime += step;
            s_Realtime += step;
            s_FrameCount++;
        }

        internal static void Reset(float step)
        {
            s_Time = s_FixedTime = s_UnscaledTime = s_Realtime = 0f;
            s_TimeScale = 1f;
            s_FixedDeltaTime = 0.02f;
            s_DeltaTime = s_UnscaledDeltaTime = step;
            s_FrameCount = 0;
            s_InFixedStep = false;
        }
    }
}
