// Stands in for the scene file of the eating level "eatinglevel": the restaurant (EatingScene) and its table (EatingTableScene), the doors, window, chairs, bubbles, dish tray, recycle bin, coins and the guests' and panda's paths.
using UnityEngine;

public static class EatingLevel
{
    public static void Build()
    {
        // The main camera moves between the scenes' viewpoints (disabled cameras).
        Transform cam = Kit.Obj("Main Camera", null, 0f, 2f, -10f).transform;
        Kit.Cam(cam.gameObject, true);
        cam.gameObject.AddComponent<AudioListener>();
        Kit.Add<CameraMoveIn>(cam.gameObject);
        Camera roomCamera = Viewpoint("EatingSceneCamera", -1f, 2f, -3f, 3f, -24f);
        Camera tableCamera = Viewpoint("EatingTableCamera", 0f, 3f, -3.5f, 20f, 0f);
        Camera trayCamera = Viewpoint("DishTrayCamera", 0f, 3f, -3f, 22f, 0f);

        // What the guest's and the panda's eyes follow the finger on, behind everything.
        GameObject panel = Kit.Obj("EyeFollowPanel", null, 0f, 2f, 15f);
        Kit.Box(panel, 40f, 20f, 0.1f);

        // The guest comes from outside to the main door (it knocks), walks in to its chair and leaves the same way.
        Transform outside = Kit.Obj("OutsideDoorPosition", null, -5f, 0f, 10f).transform;
        outside.rotation = Quaternion.Euler(0f, 180f, 0f);
        Path("animalgotodoor", new Vector3(-5f, 0f, 8.5f), new Vector3(-5f, 0f, 7f));
        Path("animalcome", new Vector3(-5f, 0f, 5f), new Vector3(-2f, 0f, 4.5f), new Vector3(0f, 0f, 4.2f));
        Path("animalleave", new Vector3(-5f, 0f, 5f), new Vector3(-5f, 0f, 7f), new Vector3(-5f, 0f, 10f), new Vector3(-2f, 0f, 13f));
        Transform[] chairs = new Transform[3];
        for (int i = 0; i < chairs.Length; i++)
        {
            chairs[i] = Kit.Obj("Chair" + i, null, -0.8f + 1.6f * i, 0f, 3.5f).transform;
            chairs[i].rotation = Quaternion.Euler(0f, 180f, 0f);
        }
        Transform leave = Kit.Obj("LeavePosition", null, -2.5f, 0f, 4.5f).transform;

        // The panda stands by the room, serves at the table and goes through the kitchen doors.
        Transform stand = Kit.Obj("PandaStandPosition", null, 3.2f, 0f, 4.5f).transform;
        stand.rotation = Quaternion.Euler(0f, 180f, 0f);
        Transform nearTable = Kit.Obj("NearTablePosition", null, 2.8f, 0f, 1.5f).transform;
        Transform serveDish = Kit.Obj("ServeDishPosition", null, 6.5f, 0f, 1.5f).transform;
        Path("pandagotoserveposition", new Vector3(3f, 0f, 2.5f), new Vector3(2.8f, 0f, 1.5f));
        Path("pandagotokitchen", new Vector3(5f, 0f, 1.5f), new Vector3(6.5f, 0f, 1.5f));
        Path("pandaservedish", new Vector3(5f, 0f, 1.5f), new Vector3(2.8f, 0f, 1.5f));
        Path("pandamoveback", new Vector3(3.2f, 0f, 1f));
        Path("pandagobacktodoor", new Vector3(3.2f, 0f, 4.5f));

        EatingSceneDoor mainDoor = Door("MainDoor", -5f, 6f), slightlyOpen = Door("MainDoorSlightlyOpen", -5f, 6f);
        EatingSceneDoor inner = Door("KitchenInnerDoor", 6f, 1.5f), outer = Door("KitchenOuterDoor", 7f, 1.5f);

        GameObject window = Kit.Obj("Window", null, -1.5f, 2f, 6.5f);
        Kit.Touchable(window, 2f, 1.5f);
        Kit.Add<EatingSceneWindow>(window, "leftWindow", Kit.Obj("LeftWindow", window.transform, -2f, 2f, 6.5f),
            "rightWindow", Kit.Obj("RightWindow", window.transform, -1f, 2f, 6.5f));

        // The table: its top is the dish's drag plane; the borders stop a dragged dish at the guests' row.
        GameObject top = Kit.Obj("TableTop", null, 0f, 1f, 2f);
        Kit.Box(top, 4f, 0.1f, 1.6f);
        Kit.Add<DishDragLimit>(Kit.Obj("DishDragLimit"), "tableTop", top.transform,
            "dishDragLeftBorder", Kit.Obj("DishDragLeftBorder", null, -6f, 1f, -6f).transform,
            "dishDragRightBorder", Kit.Obj("DishDragRightBorder", null, -6f, 1f, 3f).transform);
        Transform tablePosition = Kit.Obj("TablePosition", null, 0f, 1.2f, 2f).transform;

        GameObject bubble = Kit.Obj("ThinkingBubble", null, 0f, 3f, 3.5f);
        foreach (CategoryType dish in new[] { CategoryType.Soup, CategoryType.Wok, CategoryType.Sushi, CategoryType.Salad })
            Kit.Obj(dish.ToString(), bubble.transform, 0f, 3f, 3.5f);
        ThinkingBubble thinking = bubble.AddComponent<ThinkingBubble>();
        GameObject feedback = Kit.Obj("FeedBackBubble", null, 0f, 3f, 3.5f);
        AnimalFeedBackBubble feedbackBubble = feedback.AddComponent<AnimalFeedBackBubble>();

        GameObject coins = Kit.Obj("Coins", null, 1.5f, 1.3f, 2f);
        Kit.Touchable(coins, 0.5f, 0.5f);
        Kit.Sound(coins, "coins");
        Kit.Add<Coins>(coins, "wayPoints", new[] { Kit.Obj("CoinsWayPoint", null, 2f, 2.5f, 1.8f).transform });

        GameObject level = Kit.Obj("EatingLevel");
        AnimalControllerInEatingScene animals = Kit.Add<AnimalControllerInEatingScene>(level, "chair", chairs, "outsideDoorPosition", outside,
            "thinkingBubble", thinking, "eyeFollowPanel", panel);
        PandaControllerInEatingScene panda = Kit.Add<PandaControllerInEatingScene>(level, "pandaStandPosition", stand,
            "serveDishPosition", serveDish, "nearTablePosition", nearTable, "scaleInEatingScene", Vector3.one,
            "innerDoor", inner, "outerDoor", outer, "eyeFollowPanel", panel);
        Kit.Add<EatingSceneObjectHelper>(level, "animalController", animals, "pandaController", panda,
            "tablePosition", tablePosition, "leavePosition", leave, "dishDragColliders", new[] { top }, "feedBackBubble", feedbackBubble,
            "dishTray", Tray<EatingSceneDishTray>("DishTray", -2.5f, 1.5f), "recycleBin", Tray<RecycleBin>("RecycleBin", -2.5f, 0.5f),
            "coins", coins, "mainDoor", mainDoor, "mainDoorSlightlyOpen", slightlyOpen,
            "eatingTableCamera", tableCamera, "dishTrayCamera", trayCamera,
            "flyToTableSound", Kit.Sound(Kit.Obj("FlyToTableSound", level.transform), "fly"),
            "applauseSound", Kit.Sound(Kit.Obj("ApplauseSound", level.transform), "applause"));

        Kit.Add<EatingScene>(Kit.Obj("EatingScene"), "sceneType", SceneType.EatingScene, "startCamera", roomCamera);
        Kit.Add<EatingTableScene>(Kit.Obj("EatingTableScene"), "sceneType", SceneType.EatingTableScene, "startCamera", tableCamera);
        // No AndroidBackButton of its own: the loader's and the UI's, kept across loads, read Escape here.
        Kit.Wake();
        bubble.SetActive(false);
        feedback.SetActive(false);
    }

    static Camera Viewpoint(string name, float x, float y, float z, float pitch, float yaw)
    {
        GameObject go = Kit.Obj(name, null, x, y, z);
        go.transform.rotation = Quaternion.Euler(pitch, yaw, 0f);
        Camera c = Kit.Cam(go, false);
        c.enabled = false;
        return c;
    }

    static void Path(string name, params Vector3[] nodes)
    {
        GameObject path = Kit.Obj(name);
        Kit.Add<BetterItweenPath>(path, "pathName", name);
        for (int i = 0; i < nodes.Length; i++) Kit.Obj("Node" + i, path.transform, nodes[i].x, nodes[i].y, nodes[i].z);
    }

    /// <summary>A double door: two wings that slide apart between their open and closed places; a tap opens it once allowed.</summary>
    static EatingSceneDoor Door(string name, float x, float z)
    {
        GameObject door = Kit.Obj(name, null, x, 1.5f, z);
        Kit.Touchable(door, 2f, 3f);
        Transform t = door.transform;
        return Kit.Add<EatingSceneDoor>(door, "leftWingDoor", Kit.Obj("LeftWing", t, x - 0.5f, 1.5f, z), "rightWingDoor", Kit.Obj("RightWing", t, x + 0.5f, 1.5f, z),
            "leftWingCloseTransform", Kit.Obj("LeftWingClose", t, x - 0.5f, 1.5f, z).transform, "leftWingOpenTransform", Kit.Obj("LeftWingOpen", t, x - 1.4f, 1.5f, z).transform,
            "rightWingCloseTransform", Kit.Obj("RightWingClose", t, x + 0.5f, 1.5f, z).transform, "rightWingOpenTransform", Kit.Obj("RightWingOpen", t, x + 1.4f, 1.5f, z).transform,
            "openSound", Kit.Sound(door, "door_open"));
    }

    /// <summary>The dish tray or the recycle bin: hidden under the table, it slides up beside the dish to take it.</summary>
    static T Tray<T>(string name, float x, float z) where T : Component
    {
        GameObject tray = Kit.Obj(name, null, x, 1.2f, z);
        Kit.Touchable(tray, 1.5f, 1f);
        return Kit.Add<T>(tray, "hidePoint", Kit.Obj(name + "Hide", null, x, -2f, z).transform, "showPoint", Kit.Obj(name + "Show", null, x, 1.2f, z).transform,
            "dishHidePosition", Kit.Obj(name + "DishPosition", tray.transform, x, 1.2f, z).transform,
            "moveSound", Volume(tray, "move"), "getDishSound", Volume(tray, "get_dish"),
            "audioSources", new[] { Kit.Sound(Kit.Obj("DishSound", tray.transform), "dish"), Kit.Sound(Kit.Obj("MoveSound", tray.transform), "move") });
    }

    static AudioVolumeControl Volume(GameObject parent, string clip)
    {
        GameObject go = Kit.Obj(clip, parent.transform);
        Kit.Sound(go, clip);
        return go.AddComponent<AudioVolumeControl>();
    }
}
