// Stand-in for the Unity engine: Input and Touch, fed by the player (one pointer, keys).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        static Vector3 mousePos, lastFramePos;
        static bool pressed, wasPressed, down, up;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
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
                frameTouches = new[] { new Touch { fingerId = 0, position = mousePos, phase = phase } };
            }
            else frameTouches = new Touch[0];
            wasPressed = pressed;
            lastFramePos = mousePos;
            keysUp.Clear();
            foreach (KeyCode k in lastKeys) if (!keys.Contains(k)) keysUp.Add(k);
            lastKeys.Clear(); lastKeys.UnionWith(keys);
        }

        internal static void Reset()
        {
            mousePos = lastFramePos = Vector3.zero;
            pressed = wasPressed = down = up = false;
            keys.Clear(); lastKeys.Clear(); keysUp.Clear();
            frameTouches = new Touch[0];
            multiTouchEnabled = true;
        }

        public static Vector3 mousePosition { get { return mousePos; } }
        /// <summary>
        /// Only button 0 is tracked, so the right and middle buttons always read false here, unlike
        /// Unity, which reports them.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && wasPressed; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }
        public static int touchCount { get { return frameTouches.Length; } }
        public static bool multiTouchEnabled { get; set; } = true;

        public static bool GetKey(KeyCode key) { return lastKeys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        // Only the "Fire1" button is asked for: the pointer.
        public static bool GetButton(string buttonName) { return buttonName == "Fire1" && GetMouseButton(0); }
        public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && GetMouseButtonDown(0); }
        public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" && GetMouseButtonUp(0); }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1024 by 768, unlike Unity, which reports the current window
        /// or display size.
        /// </summary>
        public static int width { get; } = 1024;
        public static int height { get; } = 768;
    }
}
