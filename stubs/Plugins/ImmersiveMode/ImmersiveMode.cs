// Working replacement of the Android immersive-mode plug-in: remembers whether the current activity was put in immersive (full-screen) mode; there is no system bar here.
public static class ImmersiveMode
{
    private static bool added;

    public static bool ContainsCurrentActivity() { return added; }

    public static void AddCurrentActivity() { added = true; }
}
