// Stands in for the game's Resources folder: the panda prefab ("prefab/Panda") and the music clips ("music/<clip>").
using System.Reflection;
using UnityEngine;

public static class GameAssets
{
    public static void Add()
    {
        foreach (string clip in new[] { "SplashAsianKitchen", "AsianKitchen1", "AsianKitchen2" })
            Engine.AddResource("music/" + clip, new AudioClip { name = clip, length = 60f });
        Engine.AddResource("prefab/Panda", Panda());
        GuestAssets.Add();
        Ingredients.Add();
    }

    static GameObject Panda()
    {
        GameObject panda = new GameObject("Panda");
        Engine.MakePrefab(panda);
        Kit.Box(panda, 2f, 3f);
        panda.AddComponent<UnityInputDetectorBehaviour>();
        Kit.Add<PandaEyeFollow>(panda, "eyes", new Transform[0]);
        // The clips are on the model, "3dmodel" (AnimalTester plays them there).
        GameObject model = Kit.Obj("3dmodel", panda.transform);
        Kit.Clips(model, 1.5f);
        foreach (FieldInfo f in typeof(PandaAnimations).GetFields())
            if (f.IsLiteral) Kit.Clips(model, 1.5f, (string)f.GetValue(null));
        // Panda.PlaySound picks the source whose object is named like the clip.
        foreach (string voice in new[] { PandaAnimations.hello, PandaAnimations.fireworksReaction })
            Kit.Sound(Kit.Obj(voice, panda.transform), voice);
        panda.AddComponent<Panda>();
        // The eating scenes carry the dish in the panda's hands and fly the coins into its pocket.
        Kit.Set(panda.GetComponent<Panda>(), "dishPosition", Kit.Obj("DishPosition", panda.transform, 0f, 1f, 0.8f).transform,
            "pocketPosition", Kit.Obj("PocketPosition", panda.transform, 0f, 0.5f, 0.5f).transform);
        // The kitchen's: the hands that carry the basket, the basket's place between them, the model's collider.
        Kit.Set(panda.GetComponent<Panda>(), "leftHand", Kit.Obj("LeftHand", panda.transform, -0.6f, 0.5f, -0.3f).transform,
            "rightHand", Kit.Obj("RightHand", panda.transform, 0.6f, 0.5f, -0.3f).transform,
            "containerPosition", Kit.Obj("ContainerPosition", panda.transform, 0f, 0.5f, -0.5f).transform);
        Kit.Box(model, 1.8f, 2.8f);
        return panda;
    }
}
