// Stands in for the scene file of the intro level "introlevel": the gate with its start and firecracker buttons, lanterns, logo, moving background, panda spot and camera path.
using UnityEngine;

public static class IntroLevel
{
    public static void Build()
    {
        // The camera starts at z -10, where Node0 of its path also sits, so the path begins from
        // the camera's own position.
        Transform cam = Kit.Obj("Main Camera", null, 0f, 0f, -10f).transform;
        Kit.Cam(cam.gameObject, true);
        cam.gameObject.AddComponent<AudioListener>();

        // The camera's way in: along the path, turning to CameraClose, ending near CameraInside.
        GameObject path = Kit.Obj("CameraPath");
        Kit.Add<BetterItweenPath>(path, "pathName", "cameraPath");
        Kit.Obj("Node0", path.transform, 0f, 0f, -10f);
        Kit.Obj("Node1", path.transform, 0f, -0.5f, -6f);
        Kit.Obj("Node2", path.transform, 0f, 0f, -3f);
        Transform close = Kit.Obj("CameraClose", null, 0f, 0f, -4f).transform;
        close.rotation = Quaternion.Euler(-5f, 0f, 0f);
        Transform inside = Kit.Obj("CameraInside", null, 0f, 0f, 4f).transform;

        GameObject start = Kit.Obj("StartButton", null, 0f, -3f, 0f);
        UnityInputDetectorBehaviour startDetector = Kit.Touchable(start, 3f, 1.5f);

        GameObject crackers = Kit.Obj("Firecrackers", null, 5f, -3f, 0f);
        UnityInputDetectorBehaviour crackersDetector = Kit.Touchable(crackers, 1.5f, 2f);
        // Two firecrackers 0.8 apart, at x 4.6 and 5.4, either side of the Firecrackers object at
        // x 5; each has a bone half a unit up and sparks one unit up.
        Firecracker[] firecrackers = new Firecracker[2];
        for (int i = 0; i < firecrackers.Length; i++)
        {
            GameObject fc = Kit.Obj("Firecracker" + i, crackers.transform, 4.6f + 0.8f * i, -3f, 0f);
            fc.AddComponent<SkinnedMeshRenderer>().rootBone = Kit.Obj("Bone", fc.transform, 4.6f + 0.8f * i, -2.5f, 0f).transform;
            Kit.Obj("Sparks", fc.transform, 4.6f + 0.8f * i, -2f, 0f).AddComponent<ParticleSystem>();
            firecrackers[i] = fc.AddComponent<Firecracker>();
        }
        FirecrackersController controller = Kit.Add<FirecrackersController>(crackers,
            "firecrackers", firecrackers, "audio", Kit.Sound(crackers, "firecrackers", 1f));

        // One lantern on each side of the gate at x -3 and 3, at z 4, one unit in front of the
        // gate at z 5.
        GateLantern left = Lantern("LeftGateLantern", -3f), right = Lantern("RightGateLantern", 3f);
        GameObject lanterns = Kit.Obj("Lanterns");
        // Each hanging lantern gets its own pitch, 1 and 1.2, for the same "lantern" sound.
        Lantern[] hanging = { HangingLantern(lanterns, "Lantern0", -6f, 1f), HangingLantern(lanterns, "Lantern1", 6f, 1.2f) };
        Kit.Add<LanternManager>(lanterns, "lanterns", hanging);

        // At z -2 the white plane lies between the path's last node (z -3) and CameraInside (z 4).
        GameObject white = Kit.Obj("WhitePlane", null, 0f, 0f, -2f);
        white.AddComponent<tk2dSprite>();

        // The logo sits at y 3, one unit above its text at y 2.
        FadeOut[] logo = { Logo("Logo", 3f), Logo("LogoText", 2f) };

        GameObject background = Kit.Obj("MovingBackground");
        // The front layer at z 15 is nearer the camera than the back layer at z 20, and it comes
        // first in the layers array.
        GameObject back = Kit.Obj("BackLayer", background.transform, 0f, 0f, 20f), front = Kit.Obj("FrontLayer", background.transform, 0f, 0f, 15f);
        ParalaxMovebackground paralax = Kit.Add<ParalaxMovebackground>(background,
            "layers", new[] { front, back }, "range", 6f, "time", 4.5f, "startTime", 0f, "type", LeanTweenType.easeInOutSine);
        // The kinds of background this level does not use get empty arrays, so none of these
        // fields is left null.
        Kit.Add<MovingBackground>(background, "paralaxMovebackgrounds", new[] { paralax },
            "fadeOutBackgrounds", new FadeOutBackground[0], "zoomingCameras", new ZoomCamera[0],
            "floatingBackgrounds", new FloatingBackground[0], "zoomBackgrounds", new ZoomBackground[0],
            "gradientFades", new GradientFade[0], "flowersBackground", new FlowersBackground[0]);

        // The panda comes from its prefab; the controller puts it here and points its eyes.
        GameObject pandaSpot = Kit.Obj("PandaInitialPosition", null, -4f, -2f, 0f);
        // The look plane is behind the gate (z 8 against z 5), and at 30 by 20 units it covers the
        // whole view.
        GameObject lookPlane = Kit.Obj("LookAtPlane", null, 0f, 0f, 8f);
        Kit.Box(lookPlane, 30f, 20f, 0.1f);
        PandaControllerInIntro pandaController = Kit.Add<PandaControllerInIntro>(Kit.Obj("PandaController"),
            "pandaInitialPosition", pandaSpot.transform, "lookAtPosition", cam, "lookAtPlane", lookPlane.GetComponent<Collider>(),
            "lookAtCamera", cam.GetComponent<Camera>());

        // Intro and Gate share the gate object (Gate finds Intro beside it).
        GameObject gate = Kit.Obj("Gate", null, 0f, 0f, 5f);
        Kit.Clips(gate, 2.5f, "idle", "open", "close");
        Kit.Add<Intro>(gate, "sceneType", SceneType.Start, "startButton", startDetector, "fireCrackersStartButton", crackersDetector,
            "pandaController", pandaController, "movingBackground", background, "logo", logo);
        Kit.Add<Gate>(gate, "cameraInside", inside, "cameraClose", close, "cameraPath", path, "whitePlane", white,
            "whitePlaneEaseType", LeanTweenType.linear, "firecrackers", controller, "leftLanttern", left, "rightLanttern", right,
            "startButton", start, "openingSound", Kit.Sound(gate, "gate_open", 2f));

        // No AndroidBackButton of its own: the loader's and the UI's, kept across loads, read Escape here.
        Kit.Wake();
    }

    /// <summary>
    /// A gate lantern that can be tapped, at height 3 and z 4, with its four clips.
    /// </summary>
    static GateLantern Lantern(string name, float x)
    {
        GameObject go = Kit.Obj(name, null, x, 3f, 4f);
        Kit.Touchable(go, 1f, 1.5f);
        Kit.Clips(go, 1f, "idle", "click", "open", "close");
        return go.AddComponent<GateLantern>();
    }

    /// <summary>
    /// A hanging lantern under the manager, with its own sound and pitch.
    /// </summary>
    static Lantern HangingLantern(GameObject manager, string name, float x, float pitch)
    {
        GameObject go = Kit.Obj(name, manager.transform, x, 4f, 3f);
        Kit.Touchable(go, 1f, 1.5f);
        Kit.Clips(go, 1f, "idle", "clicked");
        Kit.Sound(go, "lantern", 0.5f);
        return Kit.Add<Lantern>(go, "pitch", pitch, "lantern", go.AddComponent<MeshRenderer>());
    }

    /// <summary>
    /// A centred logo part that fades over 1.5 with a sine ease.
    /// </summary>
    static FadeOut Logo(string name, float y)
    {
        GameObject go = Kit.Obj(name, null, 0f, y, 0f);
        return Kit.Add<FadeOut>(go, "duration", 1.5f, "sprite", go.AddComponent<tk2dSprite>(), "type", LeanTweenType.easeInOutSine);
    }
}
