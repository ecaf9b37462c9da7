// Stand-in for the Unity engine: Input and Touch, fed by the player (one pointer, keys).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public int tapCount { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        static Vector3 mousePos, lastFramePos;
        static bool pressed, wasPressed, down, up;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>(),
            keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static Touch[] frameTouches = new Touch[0];

        public static void SetMouse(Vector3 screenPosition, bool isPressed) { mousePos = screenPosition; pressed = isPressed; }
        public static void SetKey(KeyCode key, bool isPressed) { if (isPressed) keys.Add(key); else keys.Remove(key); }

        internal static void BeginFrame()
        {
            down = pressed && !wasPressed;
            up = !pressed && wasPressed;
            if (pressed || up)
            {
                Vector2 delta = (Vector2)(mousePos - lastFramePos);
                TouchPhase phase = down ? TouchPhase.Began : up ? TouchPhase.Ended
                    : delta != Vector2.zero ? TouchPhase.Moved : TouchPhase.Stationary;
                frameTouches = new[] { new Touch { fingerId = 0, position = mousePos, deltaPosition = down ? Vector2.zero : delta,
                    tapCount = 1, phase = phase } };
            }
            else frameTouches = new Touch[0];
            wasPressed = pressed;
            lastFramePos = mousePos;
            keysDown.Clear(); keysUp.Clear();
            foreach (KeyCode k in keys) if (!lastKeys.Contains(k)) keysDown.Add(k);
            foreach (KeyCode k in lastKeys) if (!keys.Contains(k)) keysUp.Add(k);
            lastKeys.Clear(); lastKeys.UnionWith(keys);
        }

        internal static void Reset()
        {
            mousePos = lastFramePos = Vector3.zero;
            pressed = wasPressed = down = up = false;
            keys.Clear(); lastKeys.Clear(); keysDown.Clear(); keysUp.Clear();
            frameTouches = new Touch[0];
            multiTouchEnabled = true;
        }

        public static Vector3 mousePosition { get { return mousePos; } }
        public static bool GetMouseButton(int button) { return button == 0 && wasPressed; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }
        public static int touchCount { get { return frameTouches.Length; } }
        public static Touch GetTouch(int index) { return frameTouches[index]; }
        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 acceleration { get { return new Vector3(0f, 0f, -1f); } }

        public static bool GetKey(KeyCode key) { return lastKeys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        public static bool GetKey(string name) { return GetKey(ToKey(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(ToKey(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(ToKey(name)); }
        static KeyCode ToKey(string name)
        {
            string n = name.Replace(" ", "");
            if (n.Length == 1 && char.IsDigit(n[0])) n = "Alpha" + n;
            if (Enum.TryParse(n, true, out KeyCode k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        public static bool GetButton(string buttonName) { return buttonName == "Fire1" ? GetMouseButton(0) : buttonName == "Cancel" && GetKey(KeyCode.Escape); }
        public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" ? GetMouseButtonDown(0) : buttonName == "Cancel" && GetKeyDown(KeyCode.Escape); }
        public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" ? GetMouseButtonUp(0) : buttonName == "Cancel" && GetKeyUp(KeyCode.Escape); }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1024;
        public static int height { get; set; } = 768;
    }
}
