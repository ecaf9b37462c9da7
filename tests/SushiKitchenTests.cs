/*
 * Plays a new run through player-style command strings to the sushi kitchen, then checks the
 * level, the scene type and the dish that comes out. ToTheSushiKitchen resets the run, discards
 * game output and replays the taps from the start button to the cat guest, and both facts begin
 * from it. The first fact makes the sushi step by step, follows it into the eating scene and eats
 * every piece. The second presses Escape in the kitchen and checks that the guest's new order
 * loads its own level.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static NewRun;

/// <summary>The sushi job, through the player's own levels and commands: the order, the five steps, the plate served and eaten; the back key out of the kitchen.</summary>
[Collection("engine")]
public class SushiKitchenTests
{
    /// <summary>A new run to the sushi kitchen: its first guest orders sushi.</summary>
    static void ToTheSushiKitchen()
    {
        // The run is reset before the game starts, and Game.Out goes to TextWriter.Null, so
        // anything the replayed commands write is discarded.
        NewRun.Start();
        Game.Out = TextWriter.Null;
        Game.Start();
        Run("wait 6", "tap StartButton", "wait 14", "tap MainDoor", "wait 6", "tap Cat(Clone)", "wait 5");
    }

    [Fact]
    public void AnOrderedSushiIsMadeStepByStepAndItsPiecesAreEatenInTheRestaurant()
    {
        ToTheSushiKitchen();
        Assert.Equal("sushilevel", Application.loadedLevelName);
        Assert.Equal(SceneType.SushiScene, SceneStepManager.GetCurrentSceneType());
        // The fillings are out of reach until step two brings the conveyor in.
        Run("drag EggStick IngredientDetector");
        // A refused drag leaves the egg stick in the InTheBowl state.
        Assert.Equal(IngredientForMaki.State.InTheBowl, GameObject.Find("EggStick").GetComponent<IngredientForMaki>().state);

        Run("drag Rice Board", "wait 1.5", "drag Rice by 300 0", "drag Rice by -300 0", "wait 2.5", "drag Seaweed Board", "wait 1.5",
            "drag EggStick IngredientDetector", "drag FishStick IngredientDetector", "drag ShrimpStick IngredientDetector", "tap DoneButton", "wait 2",
            "drag BambooMat by 0 300", "wait 0.5", "drag BambooMat by 0 -300", "wait 2");
        // The five slash lines are cut in turn, SlashLine1 to SlashLine5, each by a 200-unit drag
        // downward.
        for (int i = 1; i <= 5; i++) Run("drag SlashLine" + i + " by 0 -200");
        Run("wait 2");
        // Five cuts of one roll give six pieces, so six draggable objects are expected.
        Assert.Equal(6, Object.FindObjectsOfType<DragControll>().Length);
        // The uncut name Sushi goes to Slot0; the other five are addressed as sushi#1 to sushi#5
        // and go to Slot1 to Slot5, filling all six slots.
        Run("drag Sushi Slot0");
        for (int i = 1; i <= 5; i++) Run("drag sushi#" + i + " Slot" + i);
        Run("wait 2", "drag Wasabi DishArea", "wait 1", "tap DoneButton", "wait 12");

        Assert.Equal(SceneType.EatingTableScene, SceneStepManager.GetCurrentSceneType());
        DishBase dish = DishBase.GetInstance();
        Assert.IsType<SushiDish>(dish);
        Assert.True(dish.IsDishFinished());
        Assert.Equal(3, dish.GetIngredientList().Count);
        PieceDragBehavior[] pieces = dish.GetComponentsInChildren<PieceDragBehavior>();
        Assert.Equal(6, pieces.Length);
        foreach (PieceDragBehavior piece in pieces) Assert.True(piece.GetComponent<Drag3d>().enabled);

        // Each round eats whichever piece is sushi#1 at that moment, so six rounds, one per piece,
        // leave none on the dish.
        for (int i = 0; i < 6; i++) Run("drag sushi#1 Crunches", "wait 2");
        Assert.Empty(dish.GetComponentsInChildren<PieceDragBehavior>());
        Assert.True(dish.IsDirty());
    }

    [Fact]
    public void TheBackKeyInTheKitchenSeatsTheGuestWhichOrdersAgain()
    {
        ToTheSushiKitchen();
        // Escape returns to the eating scene; the one active picture in the animal's thinking
        // bubble is taken as the new order.
        Run("key Escape", "wait 8");
        Transform order = null;
        foreach (Transform picture in EatingSceneObjectHelper.GetInstance().animalController.thinkingBubble.transform)
            if (picture.gameObject.activeInHierarchy) order = picture;
        Assert.NotNull(order);
        Run("tap Cat(Clone)", "wait 8");
        // The level loaded after the tap is the picture's name lower-cased plus "level", e.g. a
        // picture named Sushi gives sushilevel.
        Assert.Equal(order.name.ToLower() + "level", Application.loadedLevelName);
    }
}
