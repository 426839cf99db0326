// Stand-in for UnityEngine (Unity engine): Input, Screen and SystemInfo as plain values (no touches, a fixed screen); a key pressed
// (Runtime.PressKey) is down for one frame.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static class Input
    {
        static KeyCode pressedKey;
        static int pressedFrame = -1;

        internal static void Press(KeyCode key)
        {
            pressedKey = key;
            pressedFrame = Time.frameCount;
        }

        /// <summary>
        /// The pointer stays at the origin, and no mouse button ever goes down or up here.
        /// </summary>
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { return default(Touch); }
        public static bool GetKeyDown(KeyCode key) { return key == pressedKey && pressedFrame == Time.frameCount; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
    }

    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        public static float dpi { get { return 320f; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This is one fixed string for every run; Unity gives an identifier unique to the device.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return "standin-device-0001"; } }
    }
}
