// Stands in for the scene file of the soup kitchen "souplevel": SoupScene with its cube table and three wrapped soup cubes, and the soup's final utensil (SoupFinalUtensil) with the pot, its stove button, milk and the soup dish; the rest comes from the kitchens' shared builder (KitchenLevel).
using UnityEngine;

public static class SoupLevel
{
    public static void Build()
    {
        KitchenLevel.Build(CategoryType.Soup, FinalUtensil, Opening);
    }

    /// <summary>
    /// The pot on the final utensil: the soup (its colour, the spin the spoon gives it, the ripple), the spoon, the bubbles,
    /// smoke and sounds of boiling, and where ingredients go; beside it the stove button; the dish waits out of sight.
    /// </summary>
    static void FinalUtensil(GameObject utensil, GameObject dish)
    {
        Vector3 at = utensil.transform.position;
        GameObject potObject = Kit.Obj("Pot", utensil.transform, at.x, at.y, at.z);
        Transform pot = potObject.transform;
        Kit.Obj("IngredientPosition", pot, at.x, at.y + 0.2f, at.z);
        Kit.Obj("PotSpace", pot, at.x, at.y + 0.2f, at.z).AddComponent<FitInSpace>().size = new Vector3(0.6f, 0.6f, 0.6f);
        Kit.Obj("PotColliders", pot).AddComponent<PotColliders>();
        foreach (string sound in new[] { "waterboil", "itemintopot" }) Kit.Sound(Kit.Obj(sound, pot), sound);

        // The soup's material holds its colour ("_AddColor"), water at first; the spoon's turning collider spins it.
        GameObject soup = Kit.Obj("Soup", pot, at.x, at.y + 0.3f, at.z);
        soup.AddComponent<MeshRenderer>().material.SetColor("_AddColor", new Color(0.8f, 0.9f, 1f, 0.3f));
        soup.AddComponent<Rigidbody>();
        Kit.Obj("SoupRipple", soup.transform, at.x, at.y + 0.3f, at.z).AddComponent<MeshRenderer>().gameObject.AddComponent<PotSoupRipple>();
        ColorManager color = soup.AddComponent<ColorManager>();
        soup.AddComponent<PotSoup>();
        GameObject turner = Kit.Obj("SpoonRotatingCollider", pot, at.x, at.y + 0.3f, at.z);
        // Touched beside the pot's middle, so that a drag turns it, and above the condiments table that peeks in at the bottom.
        Kit.Box(turner, 1f, 1.2f, 2f).center = new Vector3(0.5f, 0.6f, 0f);
        turner.AddComponent<UnityInputDetectorBehaviour>();
        turner.AddComponent<DragRotate3d>();
        turner.AddComponent<SpoonRotatingCollider>();
        // The spoon follows the finger over a plane behind the pot; let go, it is parked away.
        GameObject plane = Kit.Obj("SpoonTouchPlane", pot, at.x, at.y, at.z + 2f);
        plane.layer = LayerMask.NameToLayer("TouchPanel");
        Kit.Box(plane, 8f, 6f, 0.1f);
        GameObject spoon = Kit.Obj("Spoon", pot, 100f, 100f, 100f);
        Kit.Box(spoon, 0.2f, 1f, 0.2f);
        Kit.Sound(spoon, "stir");
        Kit.Add<PotSpoonCollider>(spoon, "touchPlane", plane.transform);

        PotBubble bubble = new GameObject("PotBubble").AddComponent<PotBubble>();
        Engine.MakePrefab(bubble.gameObject);
        Clip(bubble.gameObject, "grow");
        Kit.Obj("BubbleSprite", bubble.transform).AddComponent<MeshRenderer>().gameObject.AddComponent<tk2dSprite>();
        GameObject growing = Kit.Obj("GrowingBubbles", pot, at.x, at.y + 0.3f, at.z);
        for (int i = 0; i < 3; i++) Kit.Obj("BubblePosition" + i, growing.transform, at.x - 0.5f + 0.5f * i, at.y + 0.3f, at.z).AddComponent<BubblePosition>();
        Kit.Add<Counter>(growing, "timeDuration", 1f);
        GameObject boiling = Kit.Obj("BoilingBubble", pot, at.x, at.y + 0.3f, at.z);
        Clip(boiling, "boil");
        GameObject floating = Kit.Obj("FloatingBubble", pot, at.x, at.y + 0.3f, at.z);
        Kit.Obj("Bubbles", floating.transform).AddComponent<ParticleSystem>();
        GameObject ripple = Kit.Obj("PotRipple", pot, at.x, at.y + 0.3f, at.z);
        Kit.Obj("RippleSprite", ripple.transform).AddComponent<tk2dAnimatedSprite>();
        GameObject smoke = Kit.Obj("PotSmoke", pot, at.x, at.y + 0.6f, at.z);
        Kit.Obj("Smoke", smoke.transform).AddComponent<ParticleSystem>();
        smoke.AddComponent<PotSmoke>();
        Pot cookingPot = Kit.Add<Pot>(potObject, "soupColorManager", color, "growingBubble", Kit.Add<GrowingBubbleManager>(growing, "potBubblePrefab", bubble),
            "boilingBubble", boiling.AddComponent<BoilingBubble>(), "floatingBubble", floating.AddComponent<FloatingBubble>(),
            "potRipple", ripple.AddComponent<PotRipple>(), "topLimitForIngredients", Kit.Obj("TopLimit", pot, at.x, at.y + 0.5f, at.z).transform,
            "ingredientMaxSpeed", 1f);

        // The stove button turns the heat under the pot on or off, right of the pot, above the condiments table and clear of the
        // shared UI buttons in the corners; its light is the pot's burner light (switch 3) and blinks as a hint.
        GameObject button = Kit.Obj("StoveButton", utensil.transform, at.x + 1.6f, at.y + 1.2f, at.z - 0.6f);
        Kit.Touchable(button, 0.4f, 0.4f);
        GameObject light = Kit.Obj("ButtonLight", button.transform, at.x + 1.6f, at.y + 1.2f, at.z - 0.6f);
        light.AddComponent<MeshRenderer>();
        Animation blink = Clip(light, "blink");
        blink.wrapMode = WrapMode.Loop;
        blink.playAutomatically = false;
        Kit.Add<StoveSwitch>(light, "switchID", 3, "switchOnTexture", new Texture2D { name = "switchon" }, "switchOffTexture", new Texture2D { name = "switchoff" });
        SoupFinalUtensil soupUtensil = Kit.Add<SoupFinalUtensil>(utensil, "MilkColor", new Color(1f, 0.98f, 0.92f));
        Kit.Add<ButtonOnOff>(button, "blinkingAnimation", blink, "pot", cookingPot, "soupFinalScene", soupUtensil);
        Kit.Obj("labelPosition", utensil.transform, at.x, at.y + 1.2f, at.z);
        KitchenLevel.Condiment<BottleCondimentDrop>(utensil, "condimentMilk", EatingReactionType.none);

        dish.transform.position = new Vector3(at.x, at.y - 8f, at.z);
        Kit.Obj("Steam", dish.transform).AddComponent<ParticleSystem>();
        Kit.Obj("Liquid", dish.transform).AddComponent<MeshRenderer>().gameObject.AddComponent<SoupDishLiquid>();
        dish.AddComponent<SoupDish>();
    }

    /// <summary>
    /// SoupScene: the pot seen closer, the cube table that slides in under its own camera with three wrapped cubes, and the
    /// pot's top the cubes are dropped on.
    /// </summary>
    static void Opening(FinalUtensil utensil)
    {
        Vector3 at = utensil.transform.position;
        GameObject root = Kit.Obj("SoupScene", null, at.x, at.y, at.z);
        GameObject view = Kit.Obj("SoupCamera", root.transform, at.x, at.y + 1.5f, at.z - 4f);
        Kit.Cam(view, false).enabled = false;
        GameObject potTop = Kit.Obj("PotTop", root.transform, at.x, at.y + 0.3f, at.z + 1f);
        Kit.Box(potTop, 2f, 1f, 0.1f);
        potTop.AddComponent<BuyongOnPotCollider>();

        GameObject manager = Kit.Obj("CubeTableView", root.transform, 4000f, 0f, 0f);
        Camera tableCamera = Kit.Cam(Kit.Obj("CubeTableCamera", manager.transform, 4000f, 0f, -10f), false, 2f);
        tableCamera.orthographic = true;
        tableCamera.enabled = false;
        BuyongManager buyongManager = manager.AddComponent<BuyongManager>();
        // Out of sight below; it comes up into the table camera's view.
        GameObject table = Kit.Obj("CubeTable", manager.transform, 4000f, -8f, 0f);
        Kit.Sound(table, "tableinoutsound");
        Kit.Add<BuyongTable>(table, "inPosition", Kit.Obj("TableIn", manager.transform, 4000f, -3f, 0f).transform);
        Transform falling = Kit.Obj("FallingPosition", root.transform, at.x, at.y + 0.8f, at.z).transform;
        Transform limit = Kit.Obj("LimitPositionInPot", root.transform, at.x, at.y + 0.3f, at.z).transform;
        // On the left of the screen, clear of the pot's turning collider in the middle.
        for (int i = 1; i <= 3; i++)
        {
            float x = 3993.5f + 1.5f * i;
            GameObject wrapped = Kit.Obj("Buyong" + i, table.transform, x, -8f, 0f);
            foreach (string part in new[] { "paper", "wrappedcube" }) Kit.Obj(part, wrapped.transform, x, -8f, 0f).AddComponent<MeshRenderer>().gameObject.AddComponent<tk2dSprite>();
            Kit.Sound(wrapped, "unwrappedsound");
            GameObject cube = Kit.Obj("Cube" + i, wrapped.transform, x, -8f, 0f);
            Kit.Box(cube, 1f, 1f, 1f);
            Kit.Sound(cube, "inpotsound");
            // The cube itself: the piece that falls into the soup and melts.
            GameObject piece = Kit.Obj("CubePiece", cube.transform, x, -8f, 0f);
            piece.AddComponent<MeshRenderer>();
            piece.AddComponent<tk2dSprite>();
            Kit.Box(piece, 0.5f, 0.5f, 0.5f).isTrigger = true;
            Kit.Set(cube.AddComponent<Drag3d>(), "overrideCamera", tableCamera);
            Kit.Add<BuyongCube>(cube, "buyongColor", new Color(0.4f, 0.25f, 0.05f), "fallingPosition", falling, "buyongManager", buyongManager,
                "limitPositionInPot", limit);
            wrapped.AddComponent<Buyong>();
        }
        Kit.Add<SoupScene>(root, "sceneType", SceneType.SoupScene, "startCamera", view.GetComponent<Camera>(), "soupFinalScene", utensil);
    }

    /// <summary>A placeholder clip that is also the default clip (what Animation.Play() and AnimationHelper play).</summary>
    static Animation Clip(GameObject go, string name)
    {
        Animation a = Kit.Clips(go, 0.5f, name);
        a.clip = a[name].clip;
        return a;
    }
}
