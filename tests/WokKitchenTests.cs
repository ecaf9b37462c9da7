/*
 * Replays a new run through command strings to the wok order, then checks the fridge, the wok's
 * final scene, its seasoning and the served dish. ToKitchen goes home after the first guest and
 * comes back, so that the second guest, the dog, orders wok, then moves carrot and tomato from the
 * fridge to the table. ToWok puts both into the wok, with any given commands run between them, and
 * returns the final utensil. The facts check the switch's sounds and particles, tossing by shake
 * and by tap, vinegar after leaving and re-entering the scene, a device lying still, and the
 * smallest size of mixture pieces.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static NewRun;

/// <summary>The wok job, through the player's own levels and commands: the order, the fridge, the wok, its final scene, the dish served.</summary>
[Collection("engine")]
public class WokKitchenTests
{
    /// <summary>A new run's second guest orders wok; carrot and tomato go from the fridge to the kitchen table.</summary>
    static void ToKitchen()
    {
        NewRun.Start();
        Game.Out = TextWriter.Null;
        Game.Start();
        Run("wait 6", "tap StartButton", "wait 10", "tap MainDoor", "wait 6", "tap HomeButton", "wait 8", "tap StartButton", "wait 12",
            "tap MainDoor", "wait 6", "tap Dog(Clone)", "wait 5");
        Assert.Equal("woklevel", Application.loadedLevelName);
        Assert.Equal(SceneType.FridgeScene, SceneStepManager.GetCurrentSceneType());
        // Both ingredients go into the basket, and LeftDoneButton takes them to the kitchen table.
        Run("wait 5", "drag Carrot(Clone) Basket", "drag Tomato(Clone) Basket", "tap LeftDoneButton", "wait 6");
    }

    /// <summary>Carrot and tomato from the table straight into the wok (the given commands between them).</summary>
    static WokFinalUtensil ToWok(params string[] between)
    {
        ToKitchen();
        Run("drag Carrot(Clone) WokFinalUtensil", "wait 1");
        Run(between);
        Run("drag Tomato(Clone) WokFinalUtensil", "wait 3");
        // Once the tomato has gone in, the final scene must be open.
        Assert.Equal(SceneType.FinalScene, SceneStepManager.GetCurrentSceneType());
        return (WokFinalUtensil)FinalScene.GetFinalScene().GetFinalUtensil();
    }

    static bool Playing(string particles)
    {
        return GameObject.Find(particles).GetComponent<ParticleSystem>().isPlaying;
    }

    [Fact]
    public void AnOrderedStirFryIsFriedSwitchedSeasonedAndServed()
    {
        WokFinalUtensil wok = ToWok();
        Assert.Equal(2, wok.GetIngredientInUse().Count);
        AudioSource frying = GameObject.Find("FryingSoundContainer").GetComponent<AudioSource>();
        Assert.True(Playing("BigSmokeLoop") && Playing("OilSplash") && frying.isPlaying);
        // Switching off stops the smoke, the splash and the frying sound and leaves calm oil with
        // the light out; switching on again brings back the sound and the light.
        Run("tap WokSwitch");
        Assert.False(Playing("BigSmokeLoop") || Playing("OilSplash") || frying.isPlaying);
        Assert.True(Playing("OilCalm"));
        Assert.False(GameObject.Find("WokSwitchLight").GetComponent<StoveSwitch>().IsOn());
        Run("tap WokSwitch");
        Assert.True(frying.isPlaying && GameObject.Find("WokSwitchLight").GetComponent<StoveSwitch>().IsOn());

        Material oil = GameObject.Find("Oil").renderer.sharedMaterial;
        // The oil's _AddColor changes once soy sauce is poured.
        Color before = oil.GetColor("_AddColor");
        Run("tap CondimentsTable", "wait 1", "drag condimentSoySauce DishArea 1.5", "wait 2");
        Assert.NotEqual(before, oil.GetColor("_AddColor"));
        IngredientBase carrot = wok.GetIngredientInUse()[0];
        float sour = carrot.GetVinegarLevel();
        DishBase dish = DishBase.GetInstance();
        float seasoned = dish.GetDishCondimentsValue();
        // Soy sauce alone already raises the carrot's vinegar level and the dish's condiment
        // value, and vinegar raises both further.
        Assert.True(sour > 0f && seasoned > 0f);
        Run("drag condimentVinegar DishArea");
        Assert.True(carrot.GetVinegarLevel() > sour && dish.GetDishCondimentsValue() > seasoned);

        Run("wait 1", "tap DoneButton", "wait 5");
        Assert.Equal(AsianKitchenSceneName.EatingLevel, Application.loadedLevelName);
        Assert.Equal(SceneType.EatingTableScene, SceneStepManager.GetCurrentSceneType());
        Assert.Same(dish, DishBase.GetInstance());
        Assert.IsType<WokDish>(dish);
        Assert.True(dish.IsDishFinished());
        Assert.Equal(2, dish.GetIngredientList().Count);
        // The carrot's grandparent is the dish's transform, so it came into the eating level
        // inside the same dish.
        Assert.Equal(dish.transform, carrot.transform.parent.parent);
        // The dish dragged onto the dog is eaten and is dirty six seconds later.
        Run("drag Dish Dog(Clone)", "wait 6");
        Assert.True(dish.IsDirty());
    }

    [Fact]
    public void AShakeTossesTheFoodOnceATapTossesItAgain()
    {
        ToWok();
        Rigidbody piece = GameObject.Find("Carrot(Clone)").GetComponentInChildren<Rigidbody>();
        // Nothing is tossed until a shake, and a second shake adds nothing; a tap on
        // shakeController tosses again, e.g. a toss of v gives 2v.
        Assert.Equal(0f, piece.velocity.y);
        Run("wait 1");
        Assert.Equal(0f, piece.velocity.y);
        Run("shake");
        float tossed = piece.velocity.y;
        Assert.True(tossed > 0f);
        Run("shake");
        Assert.Equal(tossed, piece.velocity.y);
        Run("tap shakeController", "wait 1");
        Assert.Equal(2 * tossed, piece.velocity.y, 3);
    }

    [Fact]
    public void TheFinalSceneLeftAndEnteredAgainSoursTheFoodATenthAShake()
    {
        // Tapping the wok and then BackButton leaves the final scene and enters it again before
        // the tomato goes in; after that, one pour of vinegar gives a level of 0.1.
        WokFinalUtensil wok = ToWok("tap WokFinalUtensil", "wait 1.2", "tap BackButton", "wait 2.5");
        Run("tap CondimentsTable", "wait 1", "drag condimentVinegar DishArea");
        Assert.Equal(0.1f, wok.GetIngredientInUse()[0].GetVinegarLevel(), 3);
    }

    /// <summary>A device lying still reads gravity alone: no shake, no toss.</summary>
    [Fact]
    public void ADeviceLyingStillTossesNothing()
    {
        // Acceleration (0, 0, -1) is gravity alone; finally resets it to zero so that later tests
        // read no tilt.
        iPhoneInput.SetAcceleration(new Vector3(0f, 0f, -1f));
        try
        {
            ToWok();
            Assert.Equal(0f, GameObject.Find("Carrot(Clone)").GetComponentInChildren<Rigidbody>().velocity.y);
        }
        finally { iPhoneInput.SetAcceleration(Vector3.zero); }
    }

    [Fact]
    public void AMixtureCutThinOnTheBoardHasPiecesAtLeastThreeHundredthsThickInTheWok()
    {
        ToKitchen();
        // The carrot is mixed, cut twice on the board and then dropped into the wok.
        Run("drag Carrot(Clone) Mixer", "wait 2", "tap MixerButton", "wait 3.5", "tap DoneButton", "wait 3", "drag Mixture(Clone) CuttingBoard",
            "tap Knife", "wait 4.5", "drag 3D_ingredients_after_mixing by 0 -150", "wait 0.5", "drag 3D_ingredients_after_mixing by 0 -150",
            "wait 0.5", "tap DoneButton", "wait 3", "drag 3D_ingredients_after_mixing WokFinalUtensil");
        PiecesInWokControl[] pieces = GameObject.Find("Mixture(Clone)").GetComponentsInChildren<PiecesInWokControl>();
        Assert.True(pieces.Length > 4);
        foreach (PiecesInWokControl piece in pieces)
        {
            // Each piece's size is its collider size times its local scale, and its smallest side
            // must exceed 0.0299.
            Vector3 size = Vector3.Scale(piece.GetComponent<BoxCollider>().size, piece.transform.localScale);
            Assert.True(Mathf.Min(size.x, Mathf.Min(size.y, size.z)) > 0.0299f);
        }
    }
}
