// Stand-in for the Unity engine (UnityEngine): Input (fed by the host), Touch, Screen, Camera and GUI.Button.
namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    // This frame's touches; the left mouse button follows the first touch.
    public static class Input
    {
        static Touch[] current = new Touch[0];
        static Vector3 mouse;

        internal static void Feed(Touch[] frameTouches)
        {
            current = frameTouches ?? new Touch[0];
            if (current.Length > 0)
                mouse = current[0].position;
        }

        public static int touchCount { get { return current.Length; } }
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static Touch GetTouch(int index) { return current[index]; }

        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetMouseButtonDown(int button) { return Phase(button, TouchPhase.Began); }
        public static bool GetMouseButton(int button) { return Phase(button, TouchPhase.Began) || Phase(button, TouchPhase.Moved); }
        public static bool GetMouseButtonUp(int button) { return Phase(button, TouchPhase.Ended); }
        // "Fire1" is the left mouse button.
        public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && GetMouseButtonDown(0); }

        static bool Phase(int button, TouchPhase phase) { return button == 0 && current.Length > 0 && current[0].phase == phase; }
    }

    public static class Screen
    {
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    // Orthographic: the screen's height spans 2 * orthographicSize world units around the camera's position.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float nearClipPlane = 0.3f;

        // The first enabled camera tagged "MainCamera" on an active object.
        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.ActiveComponents(typeof(Camera)))
                    if (((Camera)c).enabled && c.CompareTag("MainCamera"))
                        return (Camera)c;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unitsPerPixel = 2 * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            float pixelsPerUnit = Screen.height / (2 * orthographicSize);
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) * pixelsPerUnit + Screen.width / 2f, (w.y - c.y) * pixelsPerUnit + Screen.height / 2f, w.z - c.z);
        }
    }

    public static class GUI
    {
        // Rect in GUI coordinates (origin top-left, y down): true when a touch began inside it this frame.
        public static bool Button(Rect position, string text)
        {
            Engine.GuiButtons.Add((position, text));
            foreach (Touch t in Input.touches)
                if (t.phase == TouchPhase.Began && position.Contains(new Vector2(t.position.x, Screen.height - t.position.y)))
                    return true;
            return false;
        }
    }
}
