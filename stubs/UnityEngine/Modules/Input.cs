// Stand-in for the Unity engine (UnityEngine): Input, Touch and KeyCode; the host has no keyboard or mouse, so nothing is pressed; fingers touch the screen where the host puts them.
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Ended = 3,
        Canceled = 4,
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        Escape = 27,
    }

    public static class Input
    {
        private static Touch[] s_Touches = new Touch[0];

        /// <summary>The host puts fingers on the screen: the touches of the frames from now on, until it sets others (none lifts them all).</summary>
        public static void SetTouches(params Touch[] touches) { s_Touches = touches; }

        public static bool anyKey { get { return false; } }
        public static bool anyKeyDown { get { return false; } }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        // Every axis rests at 0.
        public static float GetAxis(string axisName) { return 0f; }

        // The pointer rests where it was last put (the origin, as no mouse ever moves it).
        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static int touchCount { get { return s_Touches.Length; } }
        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }
        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 acceleration { get { return Vector3.zero; } }
    }
}
