/*
 * Plays the soup job through typed commands. ToTheSoup resets the run and goes through two
 * restaurant visits, so the second guest, a dog, orders soup. It then waits in the soup scene and
 * returns the Pot under the final scene. The tests drop stock cubes on the pot and fill the
 * basket. They cook in the kitchen and final scene, checking Done through DoneShown, the pot's
 * cooking state, where pieces are parented and the served soup's colour.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static NewRun;

/// <summary>The soup job, through the player's own levels and commands: the order, the cubes, the fridge, the kitchen, the final scene, the
/// soup served in the restaurant.</summary>
[Collection("engine")]
public class SoupKitchenTests
{
    /// <summary>A new run to the soup kitchen: the second guest of a new run, a dog, orders soup.</summary>
    static Pot ToTheSoup()
    {
        NewRun.Start();
        Game.Out = TextWriter.Null;
        Game.Start();
        Run("wait 6", "tap StartButton", "wait 10", "tap MainDoor", "wait 6", "tap HomeButton", "wait 8", "tap StartButton", "wait 11",
            "tap MainDoor", "wait 6", "tap Dog(Clone)", "wait 5");
        Assert.Equal("souplevel", Application.loadedLevelName);
        Assert.Equal(SceneType.SoupScene, SceneStepManager.GetCurrentSceneType());
        Run("wait 3");
        // GetComponentInChildren returns null if the final scene holds no Pot.
        return FinalScene.GetFinalScene().GetComponentInChildren<Pot>();
    }

    static bool DoneShown()
    {
        return AsianKitchenUI.GetUIButtonByType(UIButtonType.Done).IsVisible();
    }

    [Fact]
    public void AnOrderedSoupTakesACubeAndIngredientsIsStirredAndMilkedAndIsServedWithItsColour()
    {
        Pot pot = ToTheSoup();
        // The pot is cooking and Done is hidden until a cube lands on PotTop.
        Assert.Equal(Pot.CookingState.Cooking, pot.cookingState);
        Assert.False(DoneShown());
        Run("drag Cube1 PotTop", "wait 1");
        Assert.True(DoneShown());
        Run("tap DoneButton", "wait 8");
        Assert.Equal(SceneType.FridgeScene, SceneStepManager.GetCurrentSceneType());
        // Done leads to the fridge within eight seconds, and the pot has left its Cooking state.
        Assert.NotEqual(Pot.CookingState.Cooking, pot.cookingState);

        Run("drag Carrot(Clone) Basket", "drag Tomato(Clone) Basket", "tap LeftDoneButton", "wait 6", "drag Carrot(Clone) FinalUtensil");
        // A piece dropped on the final utensil is parented to the pot itself.
        Assert.Equal(pot.transform, GameObject.Find("Carrot(Clone)").transform.parent);
        // The heat turned off in the final scene, then back to the kitchen: the final scene lights the button with the heat again.
        Run("tap FinalUtensil", "wait 1.2", "tap StoveButton", "tap BackButton", "wait 1.2");
        Run("drag Tomato(Clone) BoilingPot", "wait 4");
        // A piece held in the boiling pot turns that pot's spoon off, though the final scene was seen before.
        Vector3 piece = Camera.main.WorldToScreenPoint(GameObject.Find("Tomato(Clone)").GetComponentInChildren<PhysicDragInPot>().collider.bounds.center);
        Input.SetMouse(piece, true);
        Game.Frame();
        Assert.False(GameObject.Find("PotSpoon").collider.enabled);
        Input.SetMouse(piece, false);
        Game.Frame();
        Run("tap DoneButton", "wait 3");
        // Done in the boiling pot sends the tomato back onto a table plate.
        Assert.NotNull(GameObject.Find("Tomato(Clone)").transform.parent.GetComponent<PlateOnTable>());
        Run("drag Tomato(Clone) FinalUtensil", "wait 2");
        Assert.Equal(SceneType.FinalScene, SceneStepManager.GetCurrentSceneType());
        Rigidbody soup = GameObject.Find("Soup").rigidbody;
        // Dragging the spoon's collider 120 pixels up sets the soup's rigidbody turning.
        Run("drag SpoonRotatingCollider by 0 120");
        Assert.True(soup.angularVelocity.magnitude > 0f);
        Run("tap CondimentsTable", "wait 1", "drag condimentMilk DishArea 1.2");
        SoupFinalUtensil utensil = (SoupFinalUtensil)FinalScene.GetFinalScene().GetFinalUtensil();
        // Pouring milk sets the pot's mix colour to the utensil's MilkColor, and the stove button
        // then switches the pot to Cooling.
        Assert.Equal(utensil.MilkColor, pot.GetToMixColor());
        Run("tap StoveButton");
        Assert.Equal(Pot.CookingState.Cooling, pot.cookingState);

        // The pan soup's material is read before leaving, so the dish can be compared to it: the
        // liquid's _AddColor has the same rgb with alpha 0.6.
        Material soupColour = soup.renderer.material;
        Run("wait 2", "tap DoneButton", "wait 6");
        Assert.Equal(SceneType.EatingTableScene, SceneStepManager.GetCurrentSceneType());
        SoupDish dish = Assert.IsType<SoupDish>(DishBase.GetInstance());
        Assert.True(dish.IsDishFinished());
        // The dish lists the ingredients in the order they went in, carrot then tomato.
        Assert.Equal(new[] { "Carrot(Clone)", "Tomato(Clone)" }, dish.GetIngredientList().ConvertAll(i => i.name));
        Color liquid = dish.GetComponentInChildren<SoupDishLiquid>().renderer.material.GetColor("_AddColor"), pan = soupColour.GetColor("_AddColor");
        Assert.Equal(new Color(pan.r, pan.g, pan.b, 0.6f), liquid);
        Run("drag Dish Dog(Clone)", "wait 9");
        Assert.True(dish.IsDirty());
    }

    [Fact]
    public void BackFromTheFinalSceneLeavesOneBodyOnEachPieceInThePot()
    {
        Pot pot = ToTheSoup();
        Run("drag Cube1 PotTop", "wait 1", "tap DoneButton", "wait 8", "drag Carrot(Clone) Basket", "drag Tomato(Clone) Basket",
            "drag Egg(Clone) Basket", "tap LeftDoneButton", "wait 6", "drag Carrot(Clone) Mixer", "wait 2", "tap MixerButton", "wait 3.5",
            "tap DoneButton", "wait 3", "drag Mixture(Clone) FinalUtensil", "wait 1", "drag Tomato(Clone) FinalUtensil", "wait 1",
            "tap FinalUtensil", "wait 3", "tap BackButton", "wait 2");
        Assert.Equal(SceneType.CookingScene, SceneStepManager.GetCurrentSceneType());
        Assert.Equal(pot.transform, GameObject.Find("Mixture(Clone)").transform.parent);
        // After coming back from the final scene, each object under the pot carries a single
        // Rigidbody.
        foreach (Rigidbody body in pot.GetComponentsInChildren<Rigidbody>()) Assert.Single(body.GetComponents<Rigidbody>());
    }

    [Fact]
    public void ACubeLetGoOffThePotGoesBackAndTheThirdCubeEndsTheStepWithoutDone()
    {
        ToTheSoup();
        // The cube's local start position is recorded. Dragged 200 pixels up and let go off the
        // pot, it is back exactly there after 1.5 seconds.
        Vector3 start = GameObject.Find("Cube1").transform.localPosition;
        Run("drag Cube1 by 0 200", "wait 1.5");
        Assert.Equal(start, GameObject.Find("Cube1").transform.localPosition);
        Assert.False(DoneShown());
        // Three cubes on the pot end the step without Done ever showing, and the fridge follows
        // within four seconds.
        Run("drag Cube1 PotTop", "drag Cube2 PotTop", "drag Cube3 PotTop");
        Assert.False(DoneShown());
        Run("wait 4");
        Assert.Equal(SceneType.FridgeScene, SceneStepManager.GetCurrentSceneType());
    }
}
