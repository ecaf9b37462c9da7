// Stands in for the scene file of the loader level "asiankitchenloader": the game's loader, its progress and its loader animations, kept across loads.
using UnityEngine;

public static class LoaderLevel
{
    public static void Build()
    {
        GameObject root = Kit.Obj("AsianKitchenLoader");
        CustomLoader loader = Kit.Add<CustomLoader>(Kit.Obj("CustomLoader", root.transform));
        Transform appear = Kit.Obj("LoaderAppear", root.transform, 0f, 0f, 0f).transform;
        Transform disappear = Kit.Obj("LoaderDisappear", root.transform, 0f, 20f, 0f).transform;

        // One animation per kind of load: any scene, then the soup, sushi and wok kitchens.
        LoaderAnimation[] animations = new LoaderAnimation[4];
        for (int i = 0; i < animations.Length; i++)
        {
            GameObject go = Kit.Obj("LoaderAnimation" + i, root.transform, 0f, 20f, 0f);
            animations[i] = Kit.Add<LoaderAnimation>(go, "loader", loader, "animation", Kit.Clips(go, 0.25f, "loading"),
                "appearTransform", appear, "disappearTransform", disappear, "appearDissappearTime", 0.25f);
        }
        CustomLoaderProgress progress = Kit.Add<CustomLoaderProgress>(Kit.Obj("CustomLoaderProgress", root.transform),
            "loader", loader, "loaderAnimations", animations);

        GameObject bar = Kit.Obj("LoaderProgress", root.transform);
        GameObject marker = Kit.Obj("CurrentProgress", bar.transform, 0f, -2f, 0f);
        Kit.Add<LoaderProgress>(bar, "loader", loader,
            "progressStartPosition", Kit.Obj("ProgressStart", bar.transform, 0f, -2f, 0f).transform,
            "progressEndPosition", Kit.Obj("ProgressEnd", bar.transform, 0f, 2f, 0f).transform,
            "currentProgress", marker, "loaderObjects", new[] { marker.AddComponent<tk2dSprite>() });

        Kit.Add<AsianKitchenLoader>(root, "progressBar", progress);
        Kit.Add<AndroidBackButton>(Kit.Obj("AndroidBackButton", root.transform));
        Kit.Wake();
    }
}
