// Stands in for the part of the kitchen levels' scene files that holds the five utensil scenes (cutting board, frying pan, oven, mixer, boiling pot), each utensil on its spot in the kitchen overview, and the mixture prefab the mixer makes.
using UnityEngine;

/// <summary>
/// Needs a kitchen that already holds a child named "&lt;utensil&gt;Spot" for each of the five
/// utensils and a "StoveSwitch1" carrying a StoveSwitch, and a helper whose ingredientListener and
/// ingredientLabelManager are already set, because the mixer reads both. Every method here is
/// static, and each one builds objects once.
/// </summary>
public static class UtensilScenes
{
    /// <summary>
    /// Builds each UtensilScene with its start camera and its utensil (a drop target on the "unityinputreceiver" layer) on
    /// the kitchen's spot of that name, and fills CookingSceneObjectHelper's fields for them.
    /// </summary>
    public static void Build(Transform kitchen, CookingSceneObjectHelper helper, CookingScene cookingScene)
    {
        // The bubble prefab is made before any utensil. Prefab turns an empty object into a prefab
        // first and only then adds the ParticleSystem, so the helper holds a prefab that carries
        // one.
        Kit.Set(helper, "bubbleModel", Prefab("Bubble", typeof(ParticleSystem)));
        // Each utensil builder reads only its own kitchen spot and fills its own helper fields.
        // The exceptions are the frying pan, which also looks up the kitchen's StoveSwitch1, and
        // the mixer, which reads two fields that must already be on the helper.
        CuttingBoard(kitchen, helper);
        FryingPan(kitchen, helper);
        Oven(kitchen);
        Mixer(kitchen, helper, cookingScene);
        BoilingPot(kitchen, helper);
    }

    /// <summary>The scene's root and its utensil's object on the spot; the scene's camera looks at the utensil from in front.</summary>
    static GameObject Utensil(Transform kitchen, string name, SceneType type, out Vector3 at)
    {
        // Transform.Find returns null when no child has that name, so a kitchen without the spot
        // makes this line throw before anything is created. The spot's position becomes the anchor
        // for every offset the caller adds.
        at = kitchen.Find(name + "Spot").position;
        GameObject scene = Kit.Obj(name + "Scene");
        // The start camera sits half a unit above and four units in front of the spot. For a spot
        // at (2, 1, 0) it lands at (2, 1.5, -4). View creates it disabled.
        Kit.Add<UtensilScene>(scene, "sceneType", type, "startCamera", View(name + "Camera", scene.transform, at + new Vector3(0f, 0.5f, -4f)));
        // The utensil is a direct child of the scene root. CuttingBoard relies on this when it
        // reads the start camera back from utensil.transform.parent.
        GameObject utensil = Part(name, scene.transform, at);
        utensil.layer = LayerMask.NameToLayer("unityinputreceiver");
        // This 2.4 × 1.8 × 1 box is the drop area that the input layer set just above applies to.
        Kit.Box(utensil, 2.4f, 1.8f, 1f);
        return utensil;
    }

    static GameObject Part(string name, Transform parent, Vector3 at)
    {
        // Every helper object is placed by handing the vector's three coordinates to Kit.Obj, so
        // callers always pass positions built from the spot rather than offsets alone.
        return Kit.Obj(name, parent, at.x, at.y, at.z);
    }

    static Camera View(string name, Transform parent, Vector3 at)
    {
        Camera c = Kit.Cam(Part(name, parent, at), false);
        // Cameras built here start off, and none of these builders turns them on.
        c.enabled = false;
        return c;
    }

    /// <summary>A placeholder clip that is also the default clip (what Animation.Play() plays).</summary>
    static Animation Clip(GameObject go, string name, float length = 0.5f)
    {
        // The length defaults to half a second; the builders pass 1f where a clip should run
        // longer.
        Animation a = Kit.Clips(go, length, name);
        a.clip = a[name].clip;
        return a;
    }

    static ParticleSystem Particles(string name, Transform parent, Vector3 at)
    {
        GameObject go = Part(name, parent, at);
        // The MeshRenderer goes on before the ParticleSystem, and the ParticleSystem is what the
        // caller receives.
        go.AddComponent<MeshRenderer>();
        return go.AddComponent<ParticleSystem>();
    }

    static GameObject Touchable(string name, Transform parent, Vector3 at, float w, float h)
    {
        GameObject go = Part(name, parent, at);
        Kit.Touchable(go, w, h);
        return go;
    }

    static GameObject Prefab(string name, params System.Type[] components)
    {
        GameObject go = new GameObject(name);
        // MakePrefab runs before the components are added. With no types given, the result is an
        // empty prefab that callers fill afterwards, as GrattedPiece and Mixture are.
        Engine.MakePrefab(go);
        foreach (System.Type t in components) go.AddComponent(t);
        return go;
    }

    static FitInSpace Space(Transform parent, Vector3 at, float size)
    {
        // The size is a cube, so 0.8 gives (0.8, 0.8, 0.8).
        return Kit.Add<FitInSpace>(Part("Space", parent, at), "size", new Vector3(size, size, size));
    }

    /// <summary>Sparks over the whole view, seen by their own camera, when a utensil's work is over.</summary>
    static void Sparks(Transform parent, float x)
    {
        // The camera sits ten units in front of the particles placed at (x, 0, 0). Callers use
        // separate x values (3200 for the board, 3300 for the oven) so the two sparks areas stay
        // apart.
        GameObject sparks = Kit.Obj("AreaSparks", parent, x, 0f, -10f);
        Kit.Cam(sparks, false, 3f).enabled = false;
        Kit.Sound(Part("SparksSound", sparks.transform, sparks.transform.position), "sparks");
        Part("SparksParticles", sparks.transform, new Vector3(x, 0f, 0f)).AddComponent<ParticleSystem>();
        // AreaSparks is told to last two seconds.
        Kit.Add<AreaSparks>(sparks, "duration", 2f);
    }

    /// <summary>
    /// The cutting board: the knife and the grater to tap, the knife's close-up with its trail, tutorial line and cutting
    /// handler, the grater's close-up with its rubbing surface, the sparks at the end, the cut effects and the grated ingredient.
    /// </summary>
    static void CuttingBoard(Transform kitchen, CookingSceneObjectHelper helper)
    {
        Vector3 at;
        GameObject utensil = Utensil(kitchen, "CuttingBoard", SceneType.CuttingBoardScene, out at);
        Transform u = utensil.transform;
        Kit.Sound(Part("boardshake", u, at), "boardshake");
        Kit.Sound(Part("knifecut", u, at), "knifecut");
        Kit.Sound(Part("gratter", u, at), "gratter");
        // The label point is 1.2 above the spot and the ingredient rests 0.3 above it. The other
        // utensils reuse these same offsets.
        Part("ingredientLabelPosition", u, at + new Vector3(0f, 1.2f, 0f));
        Part("IngredientPosition", u, at + new Vector3(0f, 0.3f, 0f));
        Space(u, at, 0.8f);
        GameObject board = Part("Board", u, at);
        // Board's default clip is the shake, matching the "boardshake" sound added a few lines up.
        Clip(board, "boardshake");

        GameObject tools = Part("BoardTools", u, at);
        // Knife and grater mirror each other: 0.9 to the left and right, 0.4 below the spot and
        // one unit toward the camera, each with a 0.5 × 0.4 touch area.
        Touchable("Knife", tools.transform, at + new Vector3(-0.9f, -0.4f, -1f), 0.5f, 0.4f).AddComponent<Knife>();
        GameObject grater = Touchable("Gratter", tools.transform, at + new Vector3(0.9f, -0.4f, -1f), 0.5f, 0.4f);
        // The red cross clip lasts one second and becomes the grater tool's default clip.
        Clip(grater, "redcross", 1f);
        grater.AddComponent<Gratter>();
        Part("RedCross", grater.transform, grater.transform.position).AddComponent<tk2dSprite>();
        // BoardTools sits on the parent of both tools, so it shares a transform with neither of
        // them.
        BoardTools boardTools = tools.AddComponent<BoardTools>();

        // The grater's close-up: the grater comes to its ready point beside the ingredient, which is rubbed on the surface.
        GameObject gratterPlace = Part("gratterPosition", u, at + new Vector3(0.6f, 0.2f, 0f));
        Part("grattedPositionPoint", gratterPlace.transform, at + new Vector3(0.3f, 0.4f, -0.3f));
        // This "Grater" is the close-up model with GratterParent. It is a different object from
        // the "Gratter" tool tapped above.
        GameObject gratter = Part("Grater", u, at + new Vector3(1.5f, 0f, 0f));
        Clip(gratter, "gratterDemoAnimation", 1f);
        GratterParent gratterParent = gratter.AddComponent<GratterParent>();
        GameObject rubbing = Touchable("GratterMotion", u, at + new Vector3(0.6f, 0.2f, -0.6f), 0.6f, 0.8f);
        GratterMotion motion = rubbing.AddComponent<GratterMotion>();
        // Each grated piece is a unit box scaled to 0.1, so its collider is 0.1 wide in the world.
        GameObject piece = Prefab("GrattedPiece", typeof(MeshRenderer));
        Kit.Box(piece, 1f, 1f, 1f);
        piece.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        // The ready point matches gratterPlace's own position, and pieces come out 0.4 below it.
        // Both are children of gratterPlace.
        GratterPosition gratterPosition = Kit.Add<GratterPosition>(gratterPlace, "gratter", gratterParent,
            "gratterReadyPoint", Part("GratterReadyPoint", gratterPlace.transform, at + new Vector3(0.6f, 0.2f, 0f)).transform,
            "pieceOutPoint", Part("PieceOutPoint", gratterPlace.transform, at + new Vector3(0.6f, -0.2f, 0f)).transform, "grattedPiecePrefab", piece);
        GameObject grated = Prefab("GrattedIngredient");
        // The grated ingredient's box is a trigger, so it detects overlaps without pushing other
        // colliders.
        Kit.Box(grated, 0.6f, 0.6f, 0.6f).isTrigger = true;
        // Dragged on the kitchen's plane, as the table's ingredients are.
        Kit.Add<Drag3d>(grated, "normal", Vector3.forward);
        Kit.Add<GrattedIngredient>(grated, "sizeAfterProcessedOnTable", Vector3.one);

        // The knife's close-up: the trail follows the finger, the tutorial shows the swipe until the first cut.
        GameObject trail = Part("TrailKit", u, at);
        Part("Trail", trail.transform, at);
        GameObject handler = Part("CuttingHandler", u, at);
        handler.AddComponent<CuttingHandler>();
        // The tutorial is built at x = 3100, and its camera sits ten units in front with size 3.
        // It starts disabled.
        GameObject tutorial = Kit.Obj("CuttingTotorial", u, 3100f, 0f, 0f);
        Camera tutorialCamera = Kit.Cam(Kit.Obj("TotorialCamera", tutorial.transform, 3100f, 0f, -10f), false, 3f);
        tutorialCamera.enabled = false;
        GameObject finger = Kit.Obj("Finger", tutorial.transform, 3100f, 0f, 0f);
        finger.AddComponent<MeshRenderer>();
        CuttingTotorialLine line = Kit.Add<CuttingTotorialLine>(tutorial, "totorialCamera", tutorialCamera);
        // The finger slides one unit straight down from its own position.
        Kit.Add<CuttingTotorial>(tutorial, "line", line, "fingerSprite", finger.AddComponent<tk2dSprite>(), "slideCenter", finger.transform,
            "slideDirection", -Vector3.up, "slideLength", 1f);
        Sparks(u, 3200f);

        // This reads back the camera Utensil created, through the scene root that the utensil is
        // parented to.
        Camera start = utensil.transform.parent.GetComponent<UtensilScene>().startCamera;
        // The board utensil gets three cameras: the scene's start view, the cutter close-up 0.8 up
        // and 2 in front, and the grater close-up offset 0.6 to the right.
        Kit.Add<CuttingBoardUtensil>(utensil, "grattedIngredientPrefab", grated, "board", board.AddComponent<Board>(), "boardTools", boardTools,
            "gratterPosition", gratterPosition, "trailKit", Kit.Add<TrailKit>(trail), "gratterParent", gratterParent, "boardUtensilCamera", start,
            "cutterCamera", View("CutterCamera", u, at + new Vector3(0f, 0.8f, -2f)), "gratterCamera", View("GratterCamera", u, at + new Vector3(0.6f, 0.5f, -2f)));

        GameObject effect = Prefab("CuttingEffect");
        // Both trace systems and the juice and splash systems sit at the effect prefab's origin.
        ParticleSystem[] traces = { Particles("Trace0", effect.transform, Vector3.zero), Particles("Trace1", effect.transform, Vector3.zero) };
        Kit.Add<CuttingEffectController>(effect, "juiceParticle", Particles("Juice", effect.transform, Vector3.zero),
            "splashParticle", Particles("Splash", effect.transform, Vector3.zero), "traceParticles", traces);
        // The manager keeps a pool of three copies of the effect prefab and places them using the
        // board's transform.
        CuttingEffectManager effects = Kit.Add<CuttingEffectManager>(Part("CuttingEffectManager", u, at), "cuttingEffectPrefab", effect,
            "sizeOfPool", 3, "boardPosition", board.transform);
        // The board's utensil, grater motion and position, and the effect manager are handed to
        // the helper together in one call.
        Kit.Set(helper, "cuttingBoardScene", utensil.GetComponent<CuttingBoardUtensil>(), "gratterMotion", motion,
            "gratterPosition", gratterPosition, "cuttingEffectManager", effects);
    }

    /// <summary>
    /// The frying pan: the pan (its body holds the pieces, a tap on its handle tosses it, it follows the finger while frying), the
    /// knob that turns the heat off and on, the oil, smoke and sounds; its burner light is the kitchen's switch 1.
    /// </summary>
    static void FryingPan(Transform kitchen, CookingSceneObjectHelper helper)
    {
        Vector3 at;
        GameObject utensil = Utensil(kitchen, "FryingPan", SceneType.FryingPanScene, out at);
        Transform u = utensil.transform;
        Kit.Sound(Part("shake", u, at), "shake");
        Part("IngredientLabelPosition", u, at + new Vector3(0f, 1.2f, 0f));
        // Here "utensilCamera" is an empty point, not a Camera.
        Part("utensilCamera", u, at + new Vector3(0f, 0.5f, -4f));
        Part("PiecesFallDownPosition", u, at + new Vector3(0f, 0.5f, 0f));
        Part("ingredientPosition", u, at + new Vector3(0f, 0.2f, 0f));
        Space(u, at, 0.8f);

        GameObject panParent = Part("PanParent", u, at);
        // The pan's own collider is its handle, on only while it fries: a tap there tosses it, and the toss throws the
        // frying pieces up as it lifts the pan.
        GameObject pan = Part("pan", panParent.transform, at);
        // The toss does not play on start. At 0.2 s into the half-second clip, the event calls
        // SimulateCook on the pan's components.
        Animation toss = Clip(pan, "toss");
        toss.playAutomatically = false;
        toss.clip.AddEvent(new AnimationEvent { functionName = "SimulateCook", time = 0.2f });
        // The touch box is moved 1.2 to the side and 0.5 forward, onto the handle, away from the
        // pan's middle.
        Kit.Touchable(pan, 0.8f, 0.3f).GetComponent<BoxCollider>().center = new Vector3(1.2f, 0f, -0.5f);
        GameObject body = Part("3Dpan", pan.transform, at);
        // The body is a flat 1.6 × 1.6 box, a tenth of a unit thick, and carries the oil renderer
        // inside it.
        Kit.Box(body, 1.6f, 0.1f, 1.6f);
        Part("oil", body.transform, at).AddComponent<MeshRenderer>();
        Kit.Sound(Part("touchhandle", pan.transform, at), "touchhandle");
        // PanControl is added to the same pan object and handed straight to HandleControl.
        HandleControl handle = Kit.Add<HandleControl>(pan, "panControl", pan.AddComponent<PanControl>());
        // Dragged on a plane facing the camera; its collider and the cover's are solid only while it is dragged.
        Kit.Box(panParent, 1.6f, 0.3f, 1.6f).enabled = false;
        // The rigidbody ignores gravity, so the pan parent stays where it is put rather than
        // falling.
        panParent.AddComponent<Rigidbody>().useGravity = false;
        // The cover is half a unit above the pan and is a trigger, so it detects overlaps without
        // pushing.
        Collider cover = Kit.Box(Part("PanCover", panParent.transform, at + new Vector3(0f, 0.5f, 0f)), 1.6f, 0.1f, 1.6f);
        cover.isTrigger = true;
        Kit.Add<FryingPanCustomDrag3d>(panParent, "normal", Vector3.back, "fryingpanCover", cover);

        GameObject knob = Touchable("Switch", u, at + new Vector3(-0.9f, -0.6f, -1.5f), 0.4f, 0.4f);
        GameObject sounds = Part("Sounds", u, at);
        // Each sound object is named after its clip.
        foreach (string sound in new[] { "PutItemIn", "Frying" }) Kit.Sound(Part(sound, sounds.transform, at), sound);
        sounds.AddComponent<FryingPanSoundControler>();
        GameObject smoke = Part("Smoke", u, at + new Vector3(0f, 0.5f, 0f));
        Kit.Add<SmokeControl>(smoke, "burstSmoke", Particles("BurstSmoke", smoke.transform, at), "loopSmoke", Particles("LoopSmoke", smoke.transform, at));
        GameObject oil = Part("OilAnimation", u, at);
        Clip(oil, "oilmoving", 1f);
        oil.AddComponent<oilAnimation>();
        Particles("OilParticleSystem", u, at);

        // The pan fries for 12 seconds, and its oil colour is a pale yellow at 0.3 alpha. Without
        // a StoveSwitch on the kitchen's StoveSwitch1, GetComponent returns null and the burner
        // light is never linked.
        FryingPanUtensil fryingPan = Kit.Add<FryingPanUtensil>(utensil, "duration", 12f, "oilColor", new Color(1f, 0.9f, 0.4f, 0.3f),
            "stoveSwitch", kitchen.Find("StoveSwitch1").GetComponent<StoveSwitch>());
        // The knob is linked to the pan utensil only after the utensil exists, and so are the
        // handle and the helper.
        Kit.Add<Switch>(knob, "fryingPan", fryingPan);
        Kit.Set(handle, "fryingPanScene", fryingPan);
        Kit.Set(helper, "fryingPanScene", fryingPan);
    }

    /// <summary>
    /// The oven: its door and drawer open by themselves; a tap on the drawer's front closes them, the switch starts and stops
    /// the baking, the fan turns and the timer counts; smoke, sparks at the end and its sounds.
    /// </summary>
    static void Oven(Transform kitchen)
    {
        Vector3 at;
        GameObject utensil = Utensil(kitchen, "Oven", SceneType.OvenScene, out at);
        Transform u = utensil.transform;
        // The open and close clips sit on the utensil itself; the tray's shake clip is separate.
        Kit.Clips(utensil, 0.5f, "ovenanimationopen", "ovenanimationclose");
        foreach (string sound in new[] { "ovenopenabit", "ovencloseabit" }) Kit.Sound(Part(sound, u, at), sound);
        View("ovenCamera", u, at + new Vector3(0f, 0.5f, -4f));
        Part("ingredientLabelPosition", u, at + new Vector3(0f, 1.2f, 0f));
        Space(u, at, 0.8f);

        // The drawer front is the tap target and also carries the Oven component itself.
        GameObject front = Touchable("Drawer", u, at + new Vector3(0f, -0.6f, -1.5f), 1.6f, 0.4f);
        GameObject inner = Part("OvenInner", u, at);
        inner.AddComponent<MeshRenderer>();
        GameObject tray = Part("DrawerTray", u, at + new Vector3(0f, -0.5f, 0f));
        tray.AddComponent<MeshRenderer>();
        Clip(tray, "ovenanimationshake");
        GameObject fan = Part("OvenFan", u, at + new Vector3(0f, 0.2f, 0.4f));
        fan.AddComponent<MeshRenderer>();
        // The door sits 0.8 below and 0.6 in front of the spot, with its glass as a child at the
        // same place.
        GameObject door = Part("OvenDoor", u, at + new Vector3(0f, -0.8f, -0.6f));
        Part("DoorGlass", door.transform, door.transform.position).AddComponent<MeshRenderer>();
        GameObject ovenSwitch = Touchable("OvenSwitch", u, at + new Vector3(1f, 0.6f, -1.5f), 0.3f, 0.3f);
        ovenSwitch.AddComponent<MeshRenderer>();
        GameObject lcd = Part("Lcd", u, at + new Vector3(0.6f, 0.6f, -1.5f));
        GameObject sounds = Part("OvenSounds", u, at);
        // Each name is used three times: as the object's name, as the sound clip's name and as the
        // Oven field it fills.
        string[] names = { "openDoorSound", "closeDrawerSound", "closeDoorSound", "clickButtonSound", "buttonHintSound", "ovenStartSound", "bakeDoneSound", "openDrawerSound" };
        object[] fields = new object[names.Length * 2];
        for (int i = 0; i < names.Length; i++)
        {
            fields[2 * i] = names[i];
            // The pairs alternate name and value. For i = 0, fields[0] is "openDoorSound" and
            // fields[1] is the AudioVolumeControl on its object, so eight names give sixteen
            // entries.
            fields[2 * i + 1] = Kit.Sound(Part(names[i], sounds.transform, at), names[i]).GetComponent<AudioVolumeControl>();
        }
        // The colour starts changing at 1 s, smoke shows at 2 s and baking ends at 6 s. The drawer
        // slides between two points one unit apart along z.
        Oven oven = Kit.Add<Oven>(front, "startChangeColorTime", 1f, "bakeFinishTime", 6f, "smokeAppearTime", 2f,
            "ovenSwitchCollider", ovenSwitch.GetComponent<UnityInputDetectorBehaviour>(), "ovenInner", inner.transform, "drawer", tray.transform,
            "fan", fan.transform, "door", door.transform, "ovenSwitch", ovenSwitch.transform,
            "drawerOpenPosition", Part("DrawerOpenPosition", u, at + new Vector3(0f, -0.5f, -1f)).transform,
            "drawerClosePosition", Part("DrawerClosePosition", u, at + new Vector3(0f, -0.5f, 0f)).transform,
            "switchOnTexture", new Texture2D { name = "ovenswitchon" }, "switchOffTexture", new Texture2D { name = "ovenswitchoff" },
            "lcd", lcd.AddComponent<tk2dTextMesh>());
        // The sound fields go on in a second call, after the rest of the Oven has been set.
        Kit.Set(oven, fields);

        GameObject fence = Part("OvenFence", u, at + new Vector3(0f, -0.2f, -1f));
        // The fence's thin collider starts disabled.
        Kit.Box(fence, 1.6f, 0.1f, 0.1f).enabled = false;
        fence.AddComponent<OvenFenceCollider>();
        GameObject smoke = Part("OvenSmoke", u, at + new Vector3(0f, 0.8f, 0f));
        Kit.Add<OvenSmokeController>(smoke, "smoke", Particles("Smoke", smoke.transform, at), "rollingSmoke", Particles("RollingSmoke", smoke.transform, at));
        Sparks(u, 3300f);
        // OvenUtensil is added last, after the drawer, fence, smoke and sparks are in place.
        utensil.AddComponent<OvenUtensil>();
    }

    /// <summary>
    /// The mixer: the jug with its lid, button and blades, the liquid that rises while it mixes, the splashes and flying pieces
    /// with their camera, its two viewpoints; the mixture prefab it makes of what it mixed.
    /// </summary>
    static void Mixer(Transform kitchen, CookingSceneObjectHelper helper, CookingScene cookingScene)
    {
        Vector3 at;
        GameObject utensil = Utensil(kitchen, "Mixer", SceneType.MixerScene, out at);
        Transform u = utensil.transform;
        foreach (string sound in new[] { "mixershake", "mixing" }) Kit.Sound(Part(sound, u, at), sound);
        View("mixerStartCamera", u, at + new Vector3(0f, 0.5f, -4f));
        // There are two disabled views: the start view and a lower one 2.5 in front, looking at
        // the jug from below its middle.
        View("mixerDownCamera", u, at + new Vector3(0f, -0.3f, -2.5f));
        Part("IngredientInitialPosition", u, at + new Vector3(0f, 0.8f, 0f));
        Part("IngredientLabelPosition", u, at + new Vector3(0f, 1.2f, 0f));
        // The mixer's space is 0.6, smaller than the 0.8 of the board, pan and oven.
        Space(u, at, 0.6f);

        GameObject jug = Part("Blender", u, at);
        Clip(jug, "mixershake");
        Part("Lid", jug.transform, at + new Vector3(0f, 0.8f, 0f)).AddComponent<MixerTop>();
        GameObject button = Touchable("MixerButton", jug.transform, at + new Vector3(0f, -0.7f, -1f), 0.4f, 0.3f);
        Clip(button, "blink");
        button.AddComponent<MixerButton>();
        Part("Blades", u, at + new Vector3(0f, -0.4f, 0f)).AddComponent<MixerBlaze>();
        // The liquid starts 0.4 below the spot and its highest point is 0.6 above it, so it can
        // rise by one unit.
        GameObject liquidPlace = Part("LiquidPlace", u, at);
        Part("mixtureYMaxPosition", liquidPlace.transform, at + new Vector3(0f, 0.6f, 0f));
        GameObject liquid = Part("Liquid", liquidPlace.transform, at + new Vector3(0f, -0.4f, 0f));
        GameObject surface = Part("LiquidSurface", liquid.transform, liquid.transform.position);
        surface.AddComponent<MeshRenderer>();
        Kit.Clips(surface, 0.5f, "playanimation", "stopinganimation");
        // The texture list is empty, and so is the mixed-texture array passed below.
        Mixture mixture = Kit.Add<Mixture>(liquid, "topMaterial", new Material { name = "mixturetop" }, "sideMaterial", new Material { name = "mixtureside" },
            "mixedTextures", new Texture[0]);

        GameObject splashes = Kit.Obj("SplashParticleScene", u, 3400f, 0f, 0f);
        Camera splashCamera = Kit.Cam(Kit.Obj("SplashCamera", splashes.transform, 3400f, 0f, -10f), false, 3f);
        // The splash camera draws into a render texture rather than the screen. Its scene sits at
        // x = 3400, apart from the sparks areas.
        splashCamera.targetTexture = new RenderTexture();
        splashes.AddComponent<SplashParticleScene>();
        Particles("Splash", splashes.transform, new Vector3(3400f, 0f, 0f));
        GameObject pieces = Part("MixedPieces", u, at);
        pieces.AddComponent<MeshRenderer>();
        pieces.AddComponent<ParticleSystem>();
        // The helper's ingredientListener and ingredientLabelManager are read at this point, so
        // they must be set before Build runs. The mixture prefab is built here as well.
        Kit.Add<MixerUtensil>(utensil, "mixtureIngredientPrefab", MixturePrefab(), "ingredientMixedTexture", new Texture2D[0],
            "mixerSplashManager", splashes.AddComponent<MixerSplashManager>(), "mixedPieceGenerator", pieces.AddComponent<MixedPieceGenerator>(),
            "cookingScene", cookingScene, "ingredientListener", helper.ingredientListener, "ingredientLabelManager", helper.ingredientLabelManager,
            "mixer", jug.AddComponent<Mixer>(), "mixture", mixture);
    }

    /// <summary>
    /// What the mixer makes of a mixed ingredient ("Mixture(Clone)"): one child model a form (MixtureModelSwitcher's names),
    /// each with its renderer piece; it starts as a ball.
    /// </summary>
    static MixtureIngredient MixturePrefab()
    {
        GameObject go = Prefab("Mixture");
        Kit.Box(go, 0.6f, 0.6f, 0.6f).isTrigger = true;
        Kit.Add<Drag3d>(go, "normal", Vector3.forward);
        // The three arrays are parallel, and index i picks a model's name, its form type and its
        // renderer type. A null renderer, at indices 0 and 2, means no extra renderer component.
        string[] models = { "mixtureBall", "mixtureBlender", "mixtureFlat", "mixtureFlatAnimated", "mixturePot", "mixtureWok" };
        System.Type[] types = { typeof(MixtureBall), typeof(MixtureBlender), typeof(MixtureFlat), typeof(MixtureFlatAnimated), typeof(MixturePot), typeof(MixtureWok) };
        System.Type[] renderers = { null, typeof(MixtureBlenderRenderer), null, typeof(MixtureFlatAnimatedRenderer), typeof(MixturePotRenderer), typeof(MixtureWokRenderer) };
        for (int i = 0; i < models.Length; i++)
        {
            GameObject model = Kit.Obj(models[i], go.transform);
            Component form = model.AddComponent(types[i]);
            // Only the animated flat form gets the on-table size.
            if (form is MixtureFlatAnimated) Kit.Set(form, "sizeAfterProcessedOnTable", Vector3.one);
            // Index 2, the flat form, names its piece differently from every other model.
            GameObject piece = Kit.Obj(i == 2 ? "3D_ingredients_after_mixing" : "piece", model.transform);
            piece.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            // Only the animated flat form, index 3, gets a SkinnedMeshRenderer; the other five use
            // a MeshRenderer.
            piece.AddComponent(renderers[i] == typeof(MixtureFlatAnimatedRenderer) ? typeof(SkinnedMeshRenderer) : typeof(MeshRenderer));
            Kit.Box(piece, 1f, 1f, 1f).isTrigger = true;
            if (renderers[i] != null) piece.AddComponent(renderers[i]);
            Kit.Clips(piece, 1f, "fryingmixture");
            // The piece gets the frying clip first and then the falling clip, and the falling clip
            // becomes its default.
            Clip(piece, "fallingmixture", 1f);
            Clip(model, "mixtureexpand");
            // Only index 0, the ball, starts active. The other five models stay hidden.
            model.SetActive(i == 0);
        }
        return go.AddComponent<MixtureIngredient>();
    }

    /// <summary>
    /// The boiling pot: the pot with its water, soup surface, spoon, walls, bubbles, smoke and sounds, and its burner light
    /// (the kitchen's switch 2).
    /// </summary>
    static void BoilingPot(Transform kitchen, CookingSceneObjectHelper helper)
    {
        Vector3 at;
        GameObject utensil = Utensil(kitchen, "BoilingPot", SceneType.CookingPotScene, out at);
        Transform u = utensil.transform;
        Part("utensilCamera", u, at + new Vector3(0f, 0.5f, -4f));
        Part("IngredientLabelPosition", u, at + new Vector3(0f, 1.2f, 0f));
        Space(u, at, 0.6f);
        // The pot builds its own burner light, 2.3 below the spot. The frying pan instead looks up
        // StoveSwitch1 in the kitchen.
        GameObject light = Part("StoveSwitch2", u, at + new Vector3(0f, -2.3f, 0.5f));
        light.AddComponent<MeshRenderer>();
        // The blink clip lasts one second and does not start by itself.
        Clip(light, "blink", 1f).playAutomatically = false;
        // The light's ID is 2, and its on and off textures are named textures.
        Kit.Add<StoveSwitch>(light, "switchID", 2, "switchOnTexture", new Texture2D { name = "switchon" }, "switchOffTexture", new Texture2D { name = "switchoff" });

        GameObject potObject = Part("Pot", u, at);
        Transform p = potObject.transform;
        Part("IngredientPosition", p, at + new Vector3(0f, 0.2f, 0f));
        foreach (string sound in new[] { "itemintopot", "waterboil" }) Kit.Sound(Part(sound, p, at), sound);
        GameObject smoke = Part("PotSmoke", p, at + new Vector3(0f, 1f, 0f));
        Particles("Smoke", smoke.transform, smoke.transform.position);
        smoke.AddComponent<PotSmoke>();
        GameObject walls = Part("PotWalls", p, at);
        Kit.Box(Part("Wall", walls.transform, at + new Vector3(0f, -0.5f, 0f)), 1.4f, 0.1f, 1.4f);
        walls.AddComponent<PotColliders>();
        GameObject soup = Part("PotSoup", p, at);
        // The soup's rigidbody ignores gravity, like the pan's.
        soup.AddComponent<Rigidbody>().useGravity = false;
        Part("SoupRipple", soup.transform, at).AddComponent<MeshRenderer>();
        // SoupRipple, made just above, is the soup's only child at this point, so GetChild(0) is
        // that ripple.
        soup.transform.GetChild(0).gameObject.AddComponent<PotSoupRipple>();
        soup.AddComponent<PotSoup>();
        GameObject stirring = Part("SpoonRotating", p, at + new Vector3(0f, 0.6f, 0f));
        Kit.Touchable(stirring, 1.2f, 0.2f);
        stirring.AddComponent<SpoonRotatingCollider>();
        stirring.AddComponent<DragRotate3d>();
        // The spoon starts 100 units off the spot on each axis.
        GameObject spoon = Part("PotSpoon", p, at + new Vector3(100f, 100f, 100f));
        Kit.Box(spoon, 0.2f, 0.6f, 0.2f);
        Kit.Sound(Part("stir", spoon.transform, spoon.transform.position), "stir");
        // The stir plane sits 0.8 behind the spot on the "TouchPanel" layer. The spoon collider
        // uses its transform as its touch plane.
        GameObject stirPlane = Part("StirPlane", p, at + new Vector3(0f, 0f, 0.8f));
        stirPlane.layer = LayerMask.NameToLayer("TouchPanel");
        Kit.Box(stirPlane, 1.4f, 1.4f, 0.1f);
        Kit.Add<PotSpoonCollider>(spoon, "touchPlane", stirPlane.transform);

        GameObject water = Part("Water", p, at);
        water.AddComponent<MeshRenderer>();
        GameObject bubbles = Part("GrowingBubbles", p, at);
        // The bubbles' Counter is given one second, a third of the condiments' three seconds.
        Kit.Add<Counter>(bubbles, "timeDuration", 1f);
        GameObject boiling = Part("BoilingBubble", p, at);
        boiling.AddComponent<MeshRenderer>();
        Clip(boiling, "boil", 1f);
        GameObject floating = Part("FloatingBubble", p, at);
        Particles("Bubbles", floating.transform, at);
        GameObject ripple = Part("PotRipple", p, at);
        tk2dAnimatedSprite rippleSprite = Part("Ripple", ripple.transform, at).AddComponent<tk2dAnimatedSprite>();
        // The ripple has 8 frames at 12 frames per second and loops, so one cycle lasts about 0.67
        // s.
        rippleSprite.clips = new[] { new tk2dAnimatedSprite.Clip { name = "ripple", frames = 8, fps = 12f, loop = true } };
        // Ingredients in the pot have a top limit 0.6 above the spot and a maximum speed of one.
        Kit.Add<Pot>(potObject, "soupColorManager", water.AddComponent<ColorManager>(), "growingBubble", bubbles.AddComponent<GrowingBubbleManager>(),
            "boilingBubble", boiling.AddComponent<BoilingBubble>(), "floatingBubble", floating.AddComponent<FloatingBubble>(),
            "potRipple", ripple.AddComponent<PotRipple>(), "ingredientMaxSpeed", 1f,
            "topLimitForIngredients", Part("TopLimit", p, at + new Vector3(0f, 0.6f, 0f)).transform);
        // BoilingBoatUtensil is added in the same call that hands it to the helper, after the Pot
        // and all its parts already exist.
        Kit.Set(helper, "cookingPotScene", utensil.AddComponent<BoilingPotUtensil>());
    }
}
