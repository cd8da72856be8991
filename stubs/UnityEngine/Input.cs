// Part of the plain stand-in for the Unity engine: input and screen. There is no device here:
// the classes only keep the state the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>();
        static readonly Dictionary<int, bool> mouseButtons = new Dictionary<int, bool>();
        static Touch[] touches = new Touch[0];

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static bool GetButton(string buttonName) => buttons.TryGetValue(buttonName, out bool b) && b;
        public static bool GetMouseButton(int button) => mouseButtons.TryGetValue(button, out bool b) && b;
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];

        // For the host.
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        public static void SetButton(string buttonName, bool down) { buttons[buttonName] = down; }
        public static void SetMouseButton(int button, bool down) { mouseButtons[button] = down; }
        public static void SetTouches(params Touch[] current) { touches = current == null ? new Touch[0] : (Touch[])current.Clone(); }

        public static void Reset()
        {
            axes.Clear();
            buttons.Clear();
            mouseButtons.Clear();
            touches = new Touch[0];
        }
    }

    public static class Screen
    {
        // The stand-in screen's size in pixels; the host may change it.
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }
}
