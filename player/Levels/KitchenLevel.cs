// Stands in for the part of the kitchen levels' scene files ("souplevel", "woklevel", "saladlevel") that they share: the fridge (FridgeScene), the kitchen overview (CookingScene) with the panda's paths, and FinalScene's frame (condiments table, dish, cameras).
using System;
using UnityEngine;

public static class KitchenLevel
{
    const int SlotsPerPage = 4;

    /// <summary>
    /// Builds a kitchen level, as its builder calls it:
    ///     KitchenLevel.Build(CategoryType.Soup, (utensil, dish) => { ...SoupFinalUtensil and its parts on utensil, SoupDish on dish... },
    ///         finalUtensil => Kit.Add&lt;SoupScene&gt;(Kit.Obj("SoupScene"), "sceneType", SceneType.SoupScene, "soupFinalScene", finalUtensil, ...));
    /// finalUtensil gets FinalScene's utensil object (touch collider on the layer drops are looked for on, detector, the
    /// condiments table under it; Condiment adds a kitchen's own) and its dish object (collider, drag, ingredient position),
    /// and adds the kitchen's FinalUtensil with its parts to the first and its DishBase to the second. opening then builds the
    /// level's first scene (the level's scene type; it goes on to the fridge), given the kitchen's FinalUtensil.
    /// </summary>
    public static void Build(CategoryType category, Action<GameObject, GameObject> finalUtensil, Action<FinalUtensil> opening)
    {
        Kit.Cam(Kit.Obj("Main Camera", null, 0f, 0f, -10f), true).gameObject.AddComponent<AudioListener>();
        GameObject fridgeRoot = Kit.Obj("FridgeScene");
        IngredientContainer basket = Basket(fridgeRoot.transform);
        // Before the final scene, so that it still finds the dish when the level is unloaded.
        PandaControllerInKitchenScene panda = PandaController(basket);
        FridgeScene fridge = Fridge(fridgeRoot, basket, panda);
        Kitchen(panda);
        opening(Final(category, finalUtensil));
        Kit.Set(basket, "fridgeScene", fridge);
        // No AndroidBackButton of its own: the loader's and the UI's, kept across loads, read Escape here.
        Kit.Wake();
    }

    static Camera Viewpoint(string name, Transform parent, float x, float y, float z)
    {
        Camera c = Kit.Cam(Kit.Obj(name, parent, x, y, z), false);
        c.enabled = false;
        return c;
    }

    static GameObject Path(string name, Transform parent, params Vector3[] nodes)
    {
        GameObject path = Kit.Obj(name, parent);
        Kit.Add<BetterItweenPath>(path, "pathName", name);
        for (int i = 0; i < nodes.Length; i++) Kit.Obj("Node" + i, path.transform, nodes[i].x, nodes[i].y, nodes[i].z);
        return path;
    }

    /// <summary>The basket in front of the fridge: three slots, the drop detector and the depth dragged ingredients keep.</summary>
    static IngredientContainer Basket(Transform fridgeRoot)
    {
        GameObject manager = Kit.Obj("Baskets", fridgeRoot, 3f, -2.5f, 0f);
        manager.AddComponent<ContainerInFridgeManager>();
        GameObject basket = Kit.Obj("Basket", manager.transform, 3f, -2.5f, 0f);
        Animation shake = Kit.Clips(basket, 0.5f, "shake");
        shake.clip = shake["shake"].clip;
        Kit.Sound(basket, "putinbasket");
        basket.AddComponent<MeshRenderer>();
        for (int i = 0; i < 3; i++) Kit.Obj("SlotInContainer" + i, basket.transform, 2.6f + 0.4f * i, -2.3f, 0f).AddComponent<SlotInContainer>();
        Kit.Obj("IngredientPosition", basket.transform, 3f, -2.5f, 0f);
        Kit.Box(Kit.Obj("Detector", basket.transform, 3f, -2.5f, 0f), 2f, 1.2f, 2f);
        return basket.AddComponent<IngredientContainer>();
    }

    /// <summary>The panda's parts in the fridge and the kitchen: its spots, paths, spoon and the ladder by the final utensil.</summary>
    static PandaControllerInKitchenScene PandaController(IngredientContainer basket)
    {
        Transform root = Kit.Obj("PandaController").transform;
        Path("GoToFridge", root, new Vector3(4f, -2.5f, 1.5f));
        Path("GoToKitchen", root, new Vector3(7f, -2f, 2f), new Vector3(10f, -2f, 2f));
        Path("ingredientPath", root, new Vector3(44f, -1f, 3f));
        Path("finalDishPath", root, new Vector3(57f, -1f, 3f));
        GameObject spoon = Kit.Obj("KitchenSpoon", root);
        spoon.AddComponent<MeshRenderer>();
        return Kit.Add<PandaControllerInKitchenScene>(root.gameObject, "speedInFridgeScene", 4f, "speedInCookingScene", 4f,
            "positionInFridgeScene", Kit.Obj("PandaInFridge", root, 5.5f, -2f, 2f).transform,
            "positionInCookingScene", Kit.Obj("PandaInKitchen", root, 42f, -1f, 3f).transform,
            "climbLadderOrientation", Kit.Obj("LadderTop", root, 57.5f, 0.5f, 3f).transform,
            "ingredientContainer", basket, "spoon", spoon.AddComponent<KitchenSpoon>());
    }

    /// <summary>The fridge step: the fridge with its door, fan, shelf of ingredients, lever and order picture, the walls a dragged
    /// ingredient keeps within, the guest's place and where it looks.</summary>
    static FridgeScene Fridge(GameObject root, IngredientContainer basket, PandaControllerInKitchenScene panda)
    {
        Transform r = root.transform;
        Camera ingredientCamera = Kit.Cam(Kit.Obj("IngredientCamera", r, 0f, 0f, -10f), false, 1f);
        FridgeScene scene = Kit.Add<FridgeScene>(root, "sceneType", SceneType.FridgeScene, "startCamera", Viewpoint("FridgeCamera", r, 0f, 0f, -10f),
            "ingredientCamera", ingredientCamera, "pandaController", panda, "ingredientContainer", basket);

        GameObject fridge = Kit.Obj("Fridge", r, -2f, 0f, 3f);
        Kit.Sound(Kit.Obj("FridgeDoorHinge", fridge.transform, -4f, 0f, 2.5f), "fridgedoor");
        GameObject fan = Kit.Obj("Fan", fridge.transform, -2f, 2.5f, 3f);
        Kit.Obj("FanLeaves", fan.transform, -2f, 2.5f, 3f);
        Kit.Sound(fan, "fan", 2f);
        Kit.Add<FanControl>(fan, "angle", 10f);

        // The shelf shows one page of four slots; the lever rolls it a page on, and from the last page, a copy of the first,
        // it jumps back to the first. A slot of the first page and its copy share an ID, so that one hides while the other
        // is in the basket.
        GameObject shelf = Kit.Obj("Shelf", fridge.transform, -2f, 0f, 3f);
        Kit.Box(shelf, 4f, 2f, 0.1f);
        foreach (string sound in new[] { "SlideFallSoundContainer", "SelectItemSoundContainer" }) Kit.Sound(Kit.Obj(sound, shelf.transform), sound);
        GameObject content = Kit.Obj("contentcontainer", shelf.transform, -2f, 4f, 3f);
        Kit.Box(content, 4f, 2f, 0.1f);
        int pages = Ingredients.Names.Length / SlotsPerPage + 1;
        for (int p = 0; p < pages; p++)
        {
            GameObject page = Kit.Obj("Page" + p, content.transform, -2f, 4f, 3f);
            Kit.Add<PageControl>(page, "ID", p);
            for (int j = 0; j < SlotsPerPage; j++)
            {
                int k = p == pages - 1 ? j : p * SlotsPerPage + j;
                GameObject slot = Kit.Obj("Slot" + k, page.transform, -3.5f + j, 3.4f, 2.5f);
                Kit.Add<NewSlotInFridge>(slot, "ID", k < SlotsPerPage ? k + 1 : 0, "ingredient", Ingredients.Get(Ingredients.Names[k]));
            }
        }
        PagedSwipeContainer paged = Kit.Add<PagedSwipeContainer>(shelf, "cameraToUse", ingredientCamera);
        ingredientInFridgeListener listener = Kit.Add<ingredientInFridgeListener>(Kit.Obj("IngredientInFridgeListener", r), "fridgeScene", scene);
        NewIngredientVerticalControler vertical = Kit.Add<NewIngredientVerticalControler>(shelf, "PageNumber", pages,
            "ingredientContainer", basket, "inFridgeListener", listener, "fridgeScene", scene);
        GameObject lever = Kit.Obj("Lever", fridge.transform, 1f, 0.5f, 2.5f);
        Kit.Touchable(lever, 0.5f, 1.2f);
        Kit.Clips(lever, 0.5f, "LeverInitial", "LeverHint", "LeverPull");
        Kit.Sound(lever, "lever");
        Kit.Add<DragLever>(lever, "pagedSwipeContainer", paged);
        GameObject picture = Kit.Obj("PictureInFridge", fridge.transform, -2f, 2f, 3.5f);
        Kit.Obj("Picture", picture.transform, -2f, 2f, 3.5f).AddComponent<MeshRenderer>();
        Texture2D[] pictures = new Texture2D[6];
        for (int i = 0; i < pictures.Length; i++) pictures[i] = new Texture2D { name = "order" + i };
        Kit.Add<PictureInFridge>(picture, "foodTexture", pictures);
        Kit.Add<Fridge>(fridge, "containerInFridgeManager", basket.transform.parent, "fidgeScene", scene, "pagedSwipeContainer", paged,
            "newIngredientVerticalControler", vertical);

        // Walls a dragged ingredient stays within.
        string[] walls = { "OnXNegative", "OnXPositive", "OnYNegative", "OnZ" };
        float[] x = { -7f, 7f, 0f, 0f }, y = { 0f, 0f, -4f, 0f }, z = { 0f, 0f, 0f, -3f };
        for (int i = 0; i < walls.Length; i++)
            Kit.Add<IngredientsInFridgeDragLimit>(Kit.Obj("DragLimit" + walls[i], r, x[i], y[i], z[i]), "axisLimit", Enum.Parse(typeof(IngredientsInFridgeDragLimit.AxisLimit), walls[i]));

        GameObject lookPlane = Kit.Obj("AnimalLookAtPlane", r, 0f, 0f, 12f);
        Kit.Box(lookPlane, 30f, 20f, 0.1f);
        Kit.Add<FridgeSceneObjectHelper>(Kit.Obj("FridgeSceneObjectHelper", r), "animalLookAtMousePlane", lookPlane.GetComponent<Collider>(),
            "lookAtPosition", shelf.transform, "lookAtPanda", Kit.Obj("LookAtPanda", r, 4f, -1f, 1.5f).transform,
            "lookAtKitchen", Kit.Obj("LookAtKitchen", r, 10f, -1f, 2f).transform, "animalPosition", Kit.Obj("AnimalPosition", r, -6f, -2.5f, 2f),
            "shelfPosition", shelf.transform, "ingredientVerticalController", vertical, "pagedeSwipeContainer", paged, "pandaController", panda);
        return scene;
    }

    /// <summary>The kitchen overview: table spots with their plates, the stove and its switches, the utensil spots, the labels.</summary>
    static void Kitchen(PandaControllerInKitchenScene panda)
    {
        GameObject root = Kit.Obj("CookingScene", null, 50f, 0f, 0f);
        Transform r = root.transform;
        GameObject spots = Kit.Obj("IngredientInitialPosition", r, 50f, 0f, 0f);
        Kit.Add<Counter>(spots, "timeDuration", 6f);
        foreach (string sound in new[] { "popsound", "growingsound" }) Kit.Sound(Kit.Obj(sound, spots.transform), sound);
        for (int i = 0; i < 3; i++)
        {
            GameObject plate = Kit.Obj("Plate" + i, r, 47f + 2f * i, -2f, 0f);
            Kit.Obj("PlateSpace", plate.transform, 47f + 2f * i, -2f, 0f).AddComponent<FitInSpace>();
            Kit.Add<IngredientTableInitialPosition>(Kit.Obj("TableSpot" + i, spots.transform, 47f + 2f * i, 0f, 0f),
                "id", i, "plate", plate.AddComponent<PlateOnTable>());
        }
        spots.AddComponent<IngredientInitialPosition>();
        GameObject plane = Kit.Obj("IngredientDraggingPlane", r, 50f, 0f, 0f);
        GameObject stove = Kit.Obj("Stove", r, 50f, 1.8f, 4f);
        Kit.Box(stove, 14f, 0.4f, 1f);
        // The frying pan's burner light, switch 1 (the soup's and the wok's, 3 and 4, are their final utensils' own); it blinks
        // only when the game starts its blinking.
        GameObject light = Kit.Obj("StoveSwitch1", r, 47f, 1.2f, 3.5f);
        light.AddComponent<MeshRenderer>();
        Animation blink = Kit.Clips(light, 1f, "blink");
        blink.clip = blink["blink"].clip;
        blink.wrapMode = WrapMode.Loop;
        blink.playAutomatically = false;
        Kit.Add<StoveSwitch>(light, "switchID", 1, "switchOnTexture", new Texture2D { name = "switchon" },
            "switchOffTexture", new Texture2D { name = "switchoff" });
        GameObject steam = Kit.Obj("IngredientSteam", r);
        Kit.Obj("Steam", steam.transform).AddComponent<ParticleSystem>();
        GameObject labels = Kit.Obj("IngredientLabelManager", r, 3000f, 0f, 0f);
        Camera labelCamera = Kit.Cam(Kit.Obj("LabelCamera", labels.transform, 3000f, 0f, -10f), false, 2f);
        labelCamera.orthographic = true;
        labelCamera.enabled = false;
        IngredientLabelManager labelManager = Kit.Add<IngredientLabelManager>(labels, "labelPrefab", LabelPrefab());

        GameObject listener = Kit.Obj("IngredientListener", r);
        CookingScene scene = Kit.Add<CookingScene>(root, "sceneType", SceneType.CookingScene,
            "startCamera", Viewpoint("KitchenCamera", r, 50f, 2f, -10f), "kitchenStove", stove.AddComponent<KitchenStove>(),
            "overViewTouchPanel", TouchPanel("OverviewTouchPanel", r, 50f), "pandaEyesFollowPanel", TouchPanel("FinalTouchPanel", r, 55f),
            "steamController", steam.AddComponent<IngredientSteamController>());
        CookingSceneObjectHelper helper = Kit.Add<CookingSceneObjectHelper>(Kit.Obj("CookingSceneObjectHelper", r),
            "ingredientListener", Kit.Add<IngredientListenerInCookingScene>(listener, "cookingScene", scene), "ingredientLabelManager", labelManager,
            "ingredientDraggingPlaneInKitchen", plane.AddComponent<IngredientDraggingPlaneInKitchen>(), "pandaController", panda);

        // The utensil scenes: each UtensilScene with its utensil on its spot on the stove, in the overview camera's view (a
        // dragged ingredient let go over a utensil's collider on the "unityinputreceiver" layer goes to it).
        string[] utensils = { "CuttingBoard", "FryingPan", "Oven", "Mixer", "BoilingPot" };
        for (int i = 0; i < utensils.Length; i++) Kit.Obj(utensils[i] + "Spot", r, 44f + 3f * i, 3.5f, 3f);
        UtensilScenes.Build(r, helper, scene);
    }

    static Collider TouchPanel(string name, Transform parent, float x)
    {
        GameObject panel = Kit.Obj(name, parent, x, 2f, 15f);
        panel.layer = LayerMask.NameToLayer("TouchPanel");
        return Kit.Box(panel, 40f, 30f, 0.1f);
    }

    /// <summary>The label shown over a utensil or the dish that will not take the dragged ingredient.</summary>
    static IngredientLabel LabelPrefab()
    {
        GameObject label = new GameObject("IngredientLabel");
        Engine.MakePrefab(label);
        foreach (string part in new[] { "LabelSprite", "NoteSprite", "CrossSprite" })
        {
            GameObject sprite = Kit.Obj(part, label.transform);
            sprite.AddComponent<MeshRenderer>();
            sprite.AddComponent<tk2dSprite>();
        }
        // The label's sprite holds, for each ingredient of the fridge, its label whole and in pieces, named as IngredientLabel asks.
        string[] names = new string[2 * Ingredients.Names.Length];
        for (int i = 0; i < names.Length; i++) names[i] = Ingredients.Names[i / 2].ToLower() + (i % 2 == 0 ? "label" : "piecelabel");
        label.transform.Find("LabelSprite").GetComponent<tk2dSprite>().spriteNames = names;
        return label.AddComponent<IngredientLabel>();
    }

    /// <summary>FinalScene's frame: its viewpoints, the final utensil's object with the dish and the condiments table.</summary>
    static FinalUtensil Final(CategoryType category, Action<GameObject, GameObject> finalUtensil)
    {
        GameObject root = Kit.Obj("FinalScene", null, 55f, 0f, 0f);
        Transform r = root.transform;
        Camera finalCamera = Viewpoint("FinalCamera", r, 55f, 1.5f, -4f);
        Kit.Add<FinalScene>(root, "sceneType", SceneType.FinalScene, "startCamera", finalCamera, "categoryType", category);

        GameObject utensil = Kit.Obj("FinalUtensil", r, 55f, 0f, 0f);
        utensil.layer = LayerMask.NameToLayer("unityinputreceiver");
        Kit.Touchable(utensil, 2f, 1.2f);
        GameObject dish = Kit.Obj("Dish", utensil.transform, 55f, -0.3f, 0f);
        Kit.Box(dish, 1.5f, 0.4f, 1.5f);
        dish.AddComponent<Drag3d>();
        dish.AddComponent<FallDownCondiment>();
        // The room the finished dish gives its ingredients.
        Transform position = Kit.Obj("ingredientPosition", dish.transform, 55f, 0f, 0f).transform;
        string[] bounds = { "MaxX", "MinX", "MaxY", "MinY", "MaxZ", "MinZ" };
        Vector3[] at = { Vector3.right, Vector3.left, Vector3.up, -Vector3.up, Vector3.forward, Vector3.back };
        for (int i = 0; i < bounds.Length; i++)
        {
            Vector3 p = position.position + at[i] * 0.4f;
            Kit.Obj(bounds[i], position, p.x, p.y, p.z);
        }
        Condiments(utensil, finalCamera, Viewpoint("CondimentViewCamera", r, 55f, 2f, -6f));
        finalUtensil(utensil, dish);
        return utensil.GetComponent<FinalUtensil>();
    }

    /// <summary>
    /// The condiments table, seen by its own camera over the final scene: bottles poured while held over the dish, a shaker
    /// shaken over it, pieces dropped on it. Their rays meet the dish area, the dish as that camera shows it.
    /// </summary>
    static void Condiments(GameObject utensil, Camera finalCamera, Camera viewCamera)
    {
        GameObject root = Kit.Obj("Condiments", utensil.transform, 2000f, 0f, 0f);
        Camera camera = Kit.Cam(Kit.Obj("CondimentCamera", root.transform, 2000f, 0f, -10f), false, 3f);
        camera.orthographic = true;
        Kit.Obj("CondimentMaskPoint", root.transform, 2000f, 0f, -1f).AddComponent<CondimentMaskPoint>();
        Kit.Obj("CondimentFrontPoint", root.transform, 2000f, 0f, -2f).AddComponent<CondimentFrontPoint>();
        GameObject area = Kit.Obj("DishArea", root.transform, 2000f, -0.5f, 1f);
        area.layer = LayerMask.NameToLayer("FinalSceneCollider");
        Kit.Box(area, 4f, 2f, 1f);

        // Off screen to the right; it peeks in when the final scene starts.
        GameObject table = Kit.Obj("CondimentsTable", root.transform, 2015f, -3f, 0.5f);
        Kit.Box(table, 8f, 2.4f, 0.2f).center = new Vector3(-3.5f, 0f, 0f);
        table.AddComponent<UnityInputDetectorBehaviour>();
        Animation hint = Kit.Clips(table, 1f, "hint");
        hint.clip = hint["hint"].clip;
        Kit.Sound(Kit.Obj("SlideSound", table.transform), "slide");
        Kit.Add<CondimentsTable>(table, "tableCamera", camera);

        Condiment<BottleCondimentDrop>(utensil, "condimentChilli", EatingReactionType.hot);
        Transform soy = Condiment<BottleCondimentFlow>(utensil, "condimentSoySauce", EatingReactionType.none).transform;
        tk2dAnimatedSprite fluid = Kit.Obj("Flow", soy, soy.position.x, -1.6f, 0f).AddComponent<tk2dAnimatedSprite>();
        fluid.gameObject.AddComponent<MeshRenderer>();
        fluid.clips = new[] { FlowClip("flowstart", false), FlowClip("flowrunning", true), FlowClip("flowend", false) };
        PowderCondiment pepper = Condiment<PowderCondiment>(utensil, "condimentPepper", EatingReactionType.sneeze);
        Kit.Set(pepper, "particleMinimumY", Kit.Obj("ParticleMinimumY", pepper.transform, pepper.transform.position.x, -3f, 0f).transform);
        Condiment<ObjectCondiment>(utensil, "condimentGarlic", EatingReactionType.none).condimentType = CondimentType.Garlic;
        Condiment<AccessoryCondiment>(utensil, "condimentChilliPiece", EatingReactionType.hot).condimentType = CondimentType.ChilliPiece;

        Kit.Add<Counter>(root, "timeDuration", 4f);
        Kit.Add<Condiments>(root, "condimentCamera", viewCamera, "finalUtensilCamera", finalCamera);
    }

    static tk2dAnimatedSprite.Clip FlowClip(string name, bool loop)
    {
        return new tk2dAnimatedSprite.Clip { name = name, frames = 6, fps = 12f, loop = loop };
    }

    /// <summary>
    /// A condiment on the condiments table under the final utensil's object, left of those before it: dragged on the table
    /// camera's plane, it seasons the dish where that camera shows the dish; a bottle tilts at its spout.
    /// </summary>
    public static T Condiment<T>(GameObject utensil, string name, EatingReactionType reaction) where T : ICondiment
    {
        CondimentsTable table = utensil.GetComponentsInChildren<CondimentsTable>(true)[0];
        Camera camera = table.tableCamera;
        float x = table.transform.position.x - 1f - table.GetComponentsInChildren<ICondiment>(true).Length;
        GameObject go = Kit.Obj(name, table.transform, x, -2.2f, 0f);
        Kit.Box(go, 0.6f, 1f, 0.2f);
        go.AddComponent<BringFrontObject>();
        Kit.Sound(go, name);
        T condiment = Kit.Add<T>(go);
        Kit.Set(go.GetComponent<Drag3d>(), "overrideCamera", camera);
        if (condiment is BottleCondiment)
            Kit.Set(condiment, "pourPosition", Kit.Obj("Spout", go.transform, x, -1.7f, 0f).transform, "reverseAngle", new Vector3(0f, 0f, 120f));
        if (condiment is ObjectCondiment || condiment is AccessoryCondiment)
            foreach (string sound in new[] { "pickupsound", "dropsound" }) Kit.Sound(Kit.Obj(sound, go.transform), sound);
        if (condiment is BottleCondimentDrop || condiment is PowderCondiment) Kit.Obj("Particles", go.transform, x, -2.7f, 0f).AddComponent<ParticleSystem>();
        Collider[] dish = { table.transform.parent.Find("DishArea").GetComponent<Collider>() };
        return Kit.Set(condiment, "onFinalSceneColliders", dish, "eatingReactionType", reaction);
    }
}
