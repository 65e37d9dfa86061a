/*
 * Stand-in for the engine's input: the host example holds the horizontal axis and sets a touch,
 * a mouse click or a key for the next frame only. Not the engine's code.
 */
namespace UnityEngine
{
    public enum TouchPhase { Moved }

    public enum KeyCode { Space }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        public static float horizontal;
        public static Touch? touch;
        public static bool mouseDown;
        public static Vector3 mousePosition;
        public static KeyCode? key;

        public static int touchCount => touch == null ? 0 : 1;
        public static Touch GetTouch(int index) => touch.Value;
        public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0f;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetKeyDown(KeyCode code) => key == code;

        internal static void Clear()
        {
            touch = null;
            mouseDown = false;
            key = null;
        }
    }
}
