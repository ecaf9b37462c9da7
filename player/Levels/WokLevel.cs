// Stands in for the scene file of the wok kitchen "woklevel": WokScene, and in FinalScene the wok's final utensil (the wok with its toss, smoke, oil, switch and sounds) and its dish; the rest is the kitchens' shared part (KitchenLevel).
using UnityEngine;

public static class WokLevel
{
    public static void Build()
    {
        KitchenLevel.Build(CategoryType.Wok, Wok, finalUtensil => Kit.Add<WokScene>(Kit.Obj("WokScene"), "sceneType", SceneType.WokScene));
    }

    /// <summary>The final utensil's object, named as VinegarBehaviourInWok finds it under FinalScene, and the dish under it.</summary>
    static void Wok(GameObject utensil, GameObject dish)
    {
        utensil.name = "WokFinalUtensil";
        Transform u = utensil.transform;
        Vector3 at = u.position + new Vector3(0f, 0f, 0.6f);
        Kit.Obj("LablePosition", u, at.x, 1.2f, 0f);
        Kit.Obj("IngredientFallPosition", u, at.x, 0.6f, at.z);
        Kit.Add<FitInSpace>(Kit.Obj("WokSpace", u, at.x, 0f, at.z), "size", new Vector3(1f, 0.5f, 1f));
        GameObject sounds = Kit.Obj("Sounds", u);
        Kit.Sound(Kit.Obj("ItemInWokSoundContainer", sounds.transform), "iteminwok");
        Kit.Sound(Kit.Obj("FryingSoundContainer", sounds.transform), "frying", 2f).loop = true;
        sounds.AddComponent<SoundsContainerInWok>();

        // The wok: its toss (the clip's events toss the food), its smoke, and the drag that moves it where the finger is.
        GameObject wokObject = Kit.Obj("wok", u, at.x, at.y, at.z);
        Animation toss = Kit.Clips(wokObject, 0.5f, "toss");
        toss.clip = toss["toss"].clip;
        toss.playAutomatically = false;
        toss.clip.AddEvent(new AnimationEvent { functionName = "EnableSimulateCook", time = 0f });
        toss.clip.AddEvent(new AnimationEvent { functionName = "SimulateCook", time = 0.2f });
        toss.clip.AddEvent(new AnimationEvent { functionName = "EnableSimulateCook", time = 0.5f });
        Particles("BigSmokeLoop", wokObject.transform);
        Particles("BigSmokeBurst", wokObject.transform);
        BoxCollider cover = Kit.Box(Kit.Obj("WokCover", wokObject.transform, at.x, 0.5f, at.z), 1.6f, 0.1f, 1.6f);
        cover.isTrigger = true;
        // Its collider is on only while it is dragged.
        Kit.Box(wokObject, 1.6f, 0.6f, 1.6f).enabled = false;
        wokObject.AddComponent<Rigidbody>();
        Kit.Add<wokCustomDrag3d>(wokObject, "normal", Vector3.up, "wokCover", cover);

        // The switch left of the wok (the condiments table peeks in at the right) and its light, the wok's burner light (4) as on the stove.
        GameObject switchObject = Kit.Obj("WokSwitch", u, at.x - 2f, 0.3f, 0f);
        Kit.Touchable(switchObject, 0.5f, 0.5f);
        GameObject light = Kit.Obj("WokSwitchLight", switchObject.transform, at.x - 2f, 0.3f, -0.1f);
        light.AddComponent<MeshRenderer>();
        Animation blink = Kit.Clips(light, 1f, "blink");
        blink.clip = blink["blink"].clip;
        blink.wrapMode = WrapMode.Loop;
        blink.playAutomatically = false;
        Kit.Add<StoveSwitch>(light, "switchID", 4, "switchOnTexture", new Texture2D { name = "switchon" }, "switchOffTexture", new Texture2D { name = "switchoff" });
        WokFinalUtensil final = Kit.Add<WokFinalUtensil>(utensil, "animationDuration", 1f, "duration", 10f);
        SwitchInWokFinalScene switchInWok = Kit.Add<SwitchInWokFinalScene>(switchObject, "blinkingAnimation", blink, "wokFinalScene", final);

        // Touched, it tosses the food; the device shaken does too.
        GameObject shake = Kit.Obj("shakeController", u, at.x, at.y, at.z);
        Kit.Box(shake, 2.4f, 1.2f, 0.2f);
        shake.AddComponent<UnityInputDetectorBehaviour>();
        shake.AddComponent<MeshRenderer>();
        Kit.Sound(Kit.Obj("HandleWokSound", shake.transform), "handlewok");
        wok wokScript = wokObject.AddComponent<wok>();
        wokScript.shakeScript = Kit.Add<shakeTest>(shake, "JumpWhenShakeDevice", true, "smokeSimulateDuration", 1f, "wokFinalScene", final,
            "switchInWokFinalScene", switchInWok, "wok", wokScript);

        // The oil: its flipbook and highlight, its splashes while the wok is on and its calm while off.
        WokOilAnimation oil = Oil("Oil", u, at), highLight = Oil("OilHighLight", u, at);
        Kit.Add<WokOil>(Kit.Obj("WokOil", u), "oil", oil, "oilHighLight", highLight, "oilColor", new Color(1f, 0.85f, 0.3f, 0.5f),
            "changeColorDuration", 2f, "soySauceColor", new Color(0.4f, 0.2f, 0.1f, 0.8f));
        Particles("OilSplash", Kit.Obj("OilParticles", u).transform).transform.parent.gameObject.AddComponent<oilControl>();
        Particles("OilCalm", Kit.Obj("TurnOffOil", u).transform).transform.parent.gameObject.AddComponent<TurnOffOilControl>();

        // Condiments dropped in the wok become pieces in it. The done wok takes away what holds FallDownCondiment: here the
        // condiments table, not the dish.
        utensil.AddComponent<CondimentControlInWok>();
        Object.DestroyImmediate(dish.GetComponent<FallDownCondiment>());
        utensil.GetComponentsInChildren<CondimentsTable>(true)[0].gameObject.AddComponent<FallDownCondiment>();
        PowderCondiment vinegar = KitchenLevel.Condiment<PowderCondiment>(utensil, "condimentVinegar", EatingReactionType.none);
        Kit.Set(vinegar, "particleMinimumY", Kit.Obj("ParticleMinimumY", vinegar.transform, vinegar.transform.position.x, -3f, 0f).transform);

        Particles("Smoke", dish.transform);
        dish.AddComponent<WokDish>();
    }

    static ParticleSystem Particles(string name, Transform parent)
    {
        ParticleSystem p = Kit.Obj(name, parent, parent.position.x, parent.position.y, parent.position.z).AddComponent<ParticleSystem>();
        p.playOnAwake = false;
        return p;
    }

    static WokOilAnimation Oil(string name, Transform parent, Vector3 at)
    {
        GameObject go = Kit.Obj(name, parent, at.x, 0.1f, at.z);
        MeshRenderer renderer = go.AddComponent<MeshRenderer>();
        renderer.sharedMaterial = new Material { name = name };
        return Kit.Add<WokOilAnimation>(go, "targetRender", renderer, "textures", new[] { new Texture2D { name = name + "0" }, new Texture2D { name = name + "1" } });
    }
}
