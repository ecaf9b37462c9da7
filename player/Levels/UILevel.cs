// Stands in for the scene file of the UI level "asiankitchenui": the shared buttons (Back, Done, Home, LeftDone) seen by their own camera, and the music.
using UnityEngine;

public static class UILevel
{
    public static void Build()
    {
        // Far from the game's objects, so only the UI camera sees the buttons.
        GameObject root = Kit.Obj("AsianKitchenUI", null, 1000f, 0f, 0f);
        Kit.Cam(Kit.Obj("UICamera", root.transform, 1000f, 0f, -10f), false, 10f).orthographic = true;
        UIButtonType[] types = { UIButtonType.Back, UIButtonType.Done, UIButtonType.Home, UIButtonType.LeftDone };
        float[] x = { -4f, 4f, -4f, 4f }, y = { 4f, -4f, -4f, 4f };
        for (int i = 0; i < types.Length; i++)
        {
            GameObject button = Kit.Obj(types[i] + "Button", root.transform, 1000f + x[i], y[i], 0f);
            Kit.Touchable(button, 1f, 1f);
            Kit.Add<AsianKitchenButton>(button, "buttonType", types[i]);
        }
        Kit.Add<AsianKitchenUI>(root);
        Kit.Add<AsianKitchenMusic>(Kit.Obj("AsianKitchenMusic", root.transform));
        Kit.Add<AndroidBackButton>(Kit.Obj("AndroidBackButton", root.transform));
        Kit.Wake();
    }
}
