// Stand-in for the Unity engine: immediate-mode GUI (a button reports the player's click inside its Rect).
namespace UnityEngine
{
    public static class GUI
    {
        // GUI rects count y from the top of the screen; a click is the frame the pointer is released.
        static bool Clicked(Rect position)
        {
            if (!Engine.inGUI || !Input.GetMouseButtonUp(0)) return false;
            Vector3 m = Input.mousePosition;
            return position.Contains(new Vector2(m.x, Screen.height - m.y));
        }
        public static bool Button(Rect position, string text) { return Clicked(position); }
    }
}
