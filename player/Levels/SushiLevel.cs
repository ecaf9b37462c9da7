// Stands in for the scene file of the sushi kitchen "sushilevel": SushiScene with its step cameras, the board, rice and seaweed, the roll with its slots, the conveyor of fillings, the bamboo mat, the slash lines, the plate and step five's condiments table.
using UnityEngine;

public static class SushiLevel
{
    static readonly IngredientType[] fillings = { IngredientType.CucumberStick, IngredientType.EggStick, IngredientType.FishStick,
        IngredientType.MushroomStick, IngredientType.OnionStick, IngredientType.PearStick, IngredientType.ShrimpStick, IngredientType.TomatoStick };

    public static void Build()
    {
        // Every step camera looks down on the board; the main camera moves between them.
        GameObject main = Kit.Obj("Main Camera", null, 0f, 10f, 0f);
        main.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        Kit.Cam(main, true);
        main.AddComponent<AudioListener>();
        Camera start = View("StartCamera", 0f, 10f, 0f), spread = View("SpreadRiceCamera", 0f, 6f, 0f),
            putIngredients = View("PutIngredientsCamera", 0f, 10f, 1.5f), roll = View("RollSushiCamera", 0f, 8f, -1f),
            cut = View("CutCamera", 0f, 6f, 0f), putPieces = View("PutCuttedSushiCamera", 0f, 10f, -1.5f),
            addCondiment = View("AddCondimentCamera", 0f, 8f, -4f), condimentView = View("CondimentCamera", 0f, 10f, -4f);

        Transform root = Kit.Obj("SushiScene").transform;
        SushiScene scene = Kit.Add<SushiScene>(root.gameObject, "sceneType", SceneType.SushiScene, "startCamera", start);
        Kit.Add<SushiSceneObjectHelper>(Kit.Obj("SushiSceneObjectHelper", root));
        BoxCollider board = Kit.Box(Kit.Obj("Board", root), 5f, 0.2f, 3f);

        // The plate, where the cut pieces go and on which the dish is served.
        GameObject plateObject = Kit.Obj("Plate", root, 0f, 0f, -4f);
        Kit.Box(plateObject, 4f, 0.2f, 2f);
        plateObject.AddComponent<Drag3d>().enabled = false;
        Clip(plateObject, "TakeOutPlate");
        for (int i = 0; i < 6; i++) Kit.Obj("Slot" + i, plateObject.transform, -2f + 0.8f * i, 0.3f, -4f).AddComponent<SlotOnPlate>();
        Kit.Obj("Wall", plateObject.transform, 0f, 0f, -4f);
        plateObject.AddComponent<SushiDish>();
        BoxCollider plateDetector = Trigger(Kit.Obj("PlateDetector", plateObject.transform, 0f, 0.1f, -4f), 4f, 0.5f, 2f);
        PlateForSushi plate = Kit.Add<PlateForSushi>(plateObject, "detector", plateDetector,
            "takeOutTray", Kit.Obj("TakeOutTray", plateObject.transform, 0f, 0.2f, -4f), "putSushiSound", Kit.Sound(plateObject, "put_sushi"));

        // The roll: six slots for the fillings, side by side across it between its flags, the drop area over them.
        GameObject sushiObject = Kit.Obj("Sushi", root, 0f, 0.3f, 0f);
        for (int i = 0; i < 6; i++) Kit.Obj("IngredientSlot" + i, sushiObject.transform, 0f, 0.3f, -0.75f + 0.3f * i).AddComponent<IngredientSlot>();
        BoxCollider sushiDetector = Trigger(Kit.Obj("IngredientDetector", sushiObject.transform, 0f, 0.3f, 0f), 5f, 1f, 2.5f);
        // Between the conveyor and the roll: the guest looks at a liked filling carried through it.
        GameObject eyes = Kit.Obj("EyesFollowIngredients", root, 0f, 0.3f, 2.5f);
        Trigger(eyes, 8f, 0.6f, 2f);
        eyes.AddComponent<EyesFollowIngredientsCollider>();

        // Step 1: rice from its container and seaweed from its pile, dragged onto the board.
        GameObject step1Object = Kit.Obj("Step1", root);
        GameObject riceObject = Draggable("Rice", step1Object.transform, -5.5f, 1.5f, 0.3f, 1.5f);
        Clip(riceObject, "spread");
        GameObject rollRice = Kit.Obj("RollRice", riceObject.transform, -5.5f, 0f, 0f);
        rollRice.SetActive(false);
        Rice rice = Kit.Add<Rice>(riceObject, "board", board, "riceRollAnimation", Kit.Clips(rollRice, 0.5f, "ready", "rice_roll"));
        GameObject seaweedObject = Draggable("Seaweed", step1Object.transform, 5.5f, 2f, 0.1f, 1.5f);
        Seaweed seaweed = Kit.Add<Seaweed>(seaweedObject, "board", board,
            "RollAnimation", Kit.Clips(Kit.Obj("SeaweedRoll", seaweedObject.transform, 5.5f, 0f, 0f), 0.5f, "roll", "seaweed_ready"));
        GameObject riceContainerObject = Kit.Obj("RiceContainer", root, -5.5f, 0f, 2f);
        Kit.Clips(riceContainerObject, 0.5f, "MoveRiceContainer", "hint");
        Kit.Add<riceContainer>(riceContainerObject, "rice", rice);
        GameObject seaweedHint = Kit.Obj("SeaweedAniController", root, 5.5f, 0f, 2f);
        Kit.Clips(seaweedHint, 0.5f, "hint");
        seaweedHint.AddComponent<SeaweedAniController>();
        GameObject restSeaweeds = Kit.Obj("RestSeaweeds", step1Object.transform, 5.5f, 0f, 2f);
        Clip(restSeaweeds, "SeaweedsAway");

        // Step 2: the conveyor brings one stick of each filling; it stands beyond the start camera's view, in the PutIngredientsCamera's.
        GameObject step2Object = Kit.Obj("Step2", root);
        GameObject conveyorObject = Kit.Obj("Conveyor", step2Object.transform, 0f, 0f, 6.3f);
        Kit.Clips(conveyorObject, 0.5f, "ConveyorSlideIn");
        Conveyor conveyor = Kit.Add<Conveyor>(conveyorObject, "rotatingSound", Kit.Sound(conveyorObject, "rotating"),
            "SlideInSound", Kit.Sound(conveyorObject, "slide_in"), "SlideOutSound", Kit.Sound(conveyorObject, "slide_out"),
            "conveyorRotate", Kit.Clips(Kit.Obj("Belt", conveyorObject.transform, 0f, 0f, 6.3f), 2f, "RotateAnimation"));
        for (int i = 0; i < fillings.Length; i++) Filling(fillings[i], conveyorObject.transform, -3.5f + i, sushiDetector);
        Kit.Obj("DragLimit", step2Object.transform).AddComponent<BoundsLimitsForDrag3d>();

        // Step 3: the bamboo mat in front of the roll; the rolled seaweed and rice wait hidden.
        GameObject step3Object = Kit.Obj("Step3", root);
        GameObject mat = Kit.Obj("BambooMat", step3Object.transform, 0f, 0.2f, -2.2f);
        Kit.Touchable(mat, 5f, 0.1f);
        mat.GetComponent<Collider>().enabled = false;
        Kit.Clips(mat, 0.5f, "roll", "bamboo_ready");
        GameObject arrow = Kit.Obj("ArrowHead", step3Object.transform, 0f, 0.3f, -2.2f);
        arrow.AddComponent<MeshRenderer>().sharedMaterial = new Material();
        arrow.AddComponent<ArrowHead>();
        GameObject seaweedAndRice = Kit.Obj("SeaweedAndRice", step3Object.transform, 0f, 0.3f, 0f);
        seaweedAndRice.transform.localScale = new Vector3(6f, 0.7f, 0.7f);
        Kit.Box(seaweedAndRice, 1f, 1f);
        seaweedAndRice.AddComponent<MeshRenderer>();
        seaweedAndRice.AddComponent<ShatterTool>();
        seaweedAndRice.SetActive(false);

        // Step 4: the lines to slash along, and the roll's middle that tells the pieces' sides.
        GameObject step4Object = Kit.Obj("Step4", root);
        GameObject lines = Kit.Obj("SlashLine", step4Object.transform);
        for (int i = 1; i <= 5; i++) Kit.Obj("SlashLine" + i, lines.transform, i - 3f, 0.65f, 1f).AddComponent<MeshRenderer>().enabled = false;
        lines.AddComponent<SlashLineInSushi>();
        Step4 step4 = Kit.Add<Step4>(step4Object, "sushiScene", scene, "cutCamera", cut, "cutSushiSound", Kit.Sound(step4Object, "cut"));
        Kit.Add<SplitForMaki>(sushiObject, "step4Manager", step4,
            "sushiMiddlePoint", Kit.Obj("SushiMiddlePoint", step4Object.transform, 0f, 0.3f, 0f).transform).enabled = false;

        GameObject step4fObject = Kit.Obj("Step4f", root);
        Kit.Obj("DragLimit", step4fObject.transform).AddComponent<BoundsLimitsForDrag3d>();
        Kit.Set(plate, "step4f", Kit.Add<Step4f>(step4fObject, "sushiScene", scene, "PutCuttedSushiCamera", putPieces, "plate", plate));

        Sushi sushi = Kit.Add<Sushi>(sushiObject, "sushiScene", scene, "DetectorCollider", sushiDetector, "conveyor", conveyor,
            "headFlag", Kit.Obj("HeadFlag", sushiObject.transform, 0f, 0.3f, 1f), "tailFlag", Kit.Obj("TailFlag", sushiObject.transform, 0f, 0.3f, -1f),
            "step4", step4, "plate", plate, "PutIngredientDoneSound", Kit.Sound(sushiObject, "put_ingredient"));
        foreach (IngredientForMaki filling in conveyorObject.GetComponentsInChildren<IngredientForMaki>(true)) Kit.Set(filling, "sushi", sushi);
        Step1 step1 = Kit.Add<Step1>(step1Object, "sushiScene", scene, "spreadRiceCamera", spread, "startCamera", start, "sushi", sushi,
            "RestSeaweeds", restSeaweeds, "RiceContainer", riceContainerObject, "SeaweedAniController", seaweedHint);
        Kit.Set(rice, "step1", step1);
        Kit.Set(seaweed, "step1", step1);
        Kit.Add<Step2>(step2Object, "sushi", sushi, "sushiScene", scene, "PutIngredientsCamera", putIngredients);
        Step3 step3 = Kit.Add<Step3>(step3Object, "sushiScene", scene, "rollSushiCamera", roll, "seaweed", seaweed, "rice", rice,
            "cuttingboardCollider", board);
        Kit.Add<BambooMat>(mat, "sushi", sushi, "seaweed", seaweed, "rice", rice, "step3Mananger", step3, "seaweedAndRice", seaweedAndRice,
            "step1Manager", step1, "rollSound", Kit.Sound(mat, "roll"));
        Kit.Set(step4, "sushi", sushi);
        Kit.Set(step4fObject.GetComponent<Step4f>(), "sushi", sushi);

        GameObject step5Object = Kit.Obj("Step5", root);
        CondimentTable(step5Object.transform, condimentView, addCondiment);
        Kit.Add<Step5>(step5Object, "sushiScene", scene, "AddCondimentCamera", addCondiment, "sushi", sushi);
        // The kitchen stands away from the origin, where the guest the fillings call up comes from its prefab.
        foreach (Component c in new Component[] { main.transform, root, start, spread, putIngredients, roll, cut, putPieces, addCondiment, condimentView })
            c.transform.position += new Vector3(0f, 0f, 40f);
        Kit.Wake();
    }

    static Camera View(string name, float x, float y, float z)
    {
        GameObject go = Kit.Obj(name, null, x, y, z);
        go.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        Camera camera = Kit.Cam(go, false);
        camera.enabled = false;
        return camera;
    }

    /// <summary>A trigger that only finds what overlaps it: on the Ignore Raycast layer, touches pass through it.</summary>
    static BoxCollider Trigger(GameObject go, float w, float h, float d)
    {
        BoxCollider box = Kit.Box(go, w, h, d);
        box.isTrigger = true;
        go.layer = 2;
        return box;
    }

    /// <summary>A placeholder clip that is also the default clip (what Animation.Play() and AnimationHelper play).</summary>
    static Animation Clip(GameObject go, string name)
    {
        Animation a = Kit.Clips(go, 0.5f, name);
        a.clip = a[name].clip;
        return a;
    }

    /// <summary>An object dragged over the board's plane, its drag off until its step turns it on.</summary>
    static GameObject Draggable(string name, Transform parent, float x, float w, float h, float d)
    {
        GameObject go = Kit.Obj(name, parent, x);
        Kit.Box(go, w, h, d);
        go.AddComponent<MeshRenderer>();
        Drag3d drag = go.AddComponent<Drag3d>();
        drag.normal = Vector3.up;
        drag.enabled = false;
        return go;
    }

    static void Filling(IngredientType type, Transform conveyor, float x, Collider detector)
    {
        GameObject go = Kit.Obj(type.ToString(), conveyor, x, 0.3f, 6.3f);
        Kit.Box(go, 0.4f, 0.4f, 0.4f);
        go.AddComponent<MeshRenderer>();
        go.AddComponent<Drag3d>().normal = Vector3.up;
        go.AddComponent<Rigidbody>().isKinematic = true;
        // The shaking model, with the second renderer that is hidden once the sushi is rolled.
        GameObject shake = Kit.Obj("Model", go.transform, x, 0.3f, 6.3f);
        Clip(shake, "shake");
        shake.AddComponent<MeshRenderer>();
        // In the roll a filling runs its whole length: 6 along the stick's long axis, z, which Start turns along x.
        go.AddComponent<MeshFilter>();
        Kit.Add<IngredientForMaki>(go, "ingredientType", type, "detectorCollider", detector,
            "swapMesh", new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(0.2f, 0.2f, 6f)) });
    }

    /// <summary>Step five's condiments table, seen by its own camera far from the kitchen; a drop on the dish area puts the condiment on the plate.</summary>
    static void CondimentTable(Transform step5, Camera condimentView, Camera back)
    {
        GameObject condimentsObject = Kit.Obj("Condiments", step5, 200f, 0f, 0f);
        Kit.Add<Counter>(condimentsObject, "timeDuration", 3f);
        Camera tableCamera = Kit.Cam(Kit.Obj("CondimentTableCamera", condimentsObject.transform, 200f, 0f, -10f), false, 1f);
        tableCamera.orthographic = true;
        Kit.Obj("CondimentFrontPoint", condimentsObject.transform, 200f, 0f, -1f).AddComponent<CondimentFrontPoint>();
        GameObject dishArea = Kit.Obj("DishArea", condimentsObject.transform, 197f, 0f, 0f);
        dishArea.layer = LayerMask.NameToLayer("FinalSceneCollider");
        BoxCollider dishCollider = Kit.Box(dishArea, 4f, 4f);

        GameObject table = Kit.Obj("CondimentsTable", condimentsObject.transform, 210f, 0f, 0f);
        Kit.Touchable(table, 2f, 4f);
        Clip(table, "hint");
        Kit.Sound(Kit.Obj("SlideSound", table.transform, 210f, 0f, 0f), "slide");
        Kit.Add<CondimentsTable>(table, "tableCamera", tableCamera);

        GameObject wasabi = Kit.Obj("Wasabi", table.transform, 209f, 0f, -0.5f);
        Kit.Box(wasabi, 0.5f, 0.5f, 0.5f);
        wasabi.AddComponent<BringFrontObject>();
        Kit.Sound(Kit.Obj("pickupsound", wasabi.transform, 209f, 0f, -0.5f), "pickup");
        Kit.Sound(Kit.Obj("dropsound", wasabi.transform, 209f, 0f, -0.5f), "drop");
        Kit.Add<ObjectCondiment>(wasabi, "onFinalSceneColliders", new Collider[] { dishCollider });
        wasabi.GetComponent<Drag3d>().overrideCamera = tableCamera;

        Kit.Add<Condiments>(condimentsObject, "condimentCamera", condimentView, "finalUtensilCamera", back);
    }
}
