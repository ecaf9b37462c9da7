// Stands in for the scene file of the eating level "eatinglevel", for now only what loading it needs: its scene (EatingScene) and back button.
using UnityEngine;

public static class EatingLevel
{
    public static void Build()
    {
        Kit.Add<EatingScene>(Kit.Obj("EatingScene"), "sceneType", SceneType.EatingScene);
        Kit.Add<AndroidBackButton>(Kit.Obj("AndroidBackButton"));
        Kit.Wake();
    }
}
