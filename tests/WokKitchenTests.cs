using System.IO;
using UnityEngine;
using Xunit;
using static NewRun;

/// <summary>The wok job, through the player's own levels and commands: the order, the fridge, the wok, its final scene, the dish served.</summary>
[Collection("engine")]
public class WokKitchenTests
{
    /// <summary>A new run's second guest orders wok; carrot and tomato go from the fridge straight into the wok.</summary>
    static WokFinalUtensil ToWok()
    {
        NewRun.Start();
        Game.Out = TextWriter.Null;
        Game.Start();
        Run("wait 6", "tap StartButton", "wait 10", "tap MainDoor", "wait 6", "tap HomeButton", "wait 8", "tap StartButton", "wait 12",
            "tap MainDoor", "wait 6", "tap Dog(Clone)", "wait 5");
        Assert.Equal("woklevel", Application.loadedLevelName);
        Assert.Equal(SceneType.FridgeScene, SceneStepManager.GetCurrentSceneType());
        Run("wait 5", "drag Carrot(Clone) Basket", "drag Tomato(Clone) Basket", "tap LeftDoneButton", "wait 6",
            "drag Carrot(Clone) WokFinalUtensil", "wait 1", "drag Tomato(Clone) WokFinalUtensil", "wait 3");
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
        Run("tap WokSwitch");
        Assert.False(Playing("BigSmokeLoop") || Playing("OilSplash") || frying.isPlaying);
        Assert.True(Playing("OilCalm"));
        Assert.False(GameObject.Find("WokSwitchLight").GetComponent<StoveSwitch>().IsOn());
        Run("tap WokSwitch");
        Assert.True(frying.isPlaying && GameObject.Find("WokSwitchLight").GetComponent<StoveSwitch>().IsOn());

        Material oil = GameObject.Find("Oil").renderer.sharedMaterial;
        Color before = oil.GetColor("_AddColor");
        Run("tap CondimentsTable", "wait 1", "drag condimentSoySauce DishArea 1.5", "wait 2");
        Assert.NotEqual(before, oil.GetColor("_AddColor"));
        IngredientBase carrot = wok.GetIngredientInUse()[0];
        float sour = carrot.GetVinegarLevel();
        DishBase dish = DishBase.GetInstance();
        float seasoned = dish.GetDishCondimentsValue();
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
        Assert.Equal(dish.transform, carrot.transform.parent.parent);
        Run("drag Dish Dog(Clone)", "wait 6");
        Assert.True(dish.IsDirty());
    }

    [Fact]
    public void AShakeTossesTheFoodOnceATapTossesItAgain()
    {
        ToWok();
        Rigidbody piece = GameObject.Find("Carrot(Clone)").GetComponentInChildren<Rigidbody>();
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
}
