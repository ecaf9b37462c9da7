using System.IO;
using UnityEngine;
using Xunit;
using static NewRun;

/// <summary>The salad job, through the player's own levels and commands: the order, the leaves, the bowl, the dressing, the salad served and eaten.</summary>
[Collection("engine")]
public class SaladKitchenTests
{
	[Fact]
	public void AnOrderedSaladGetsItsLeavesItsIngredientsAndItsVinegarAndIsEatenInTheRestaurant()
	{
		NewRun.Start();
		Game.Out = TextWriter.Null;
		Game.Start();
		// The first guest of a new run that waits six seconds longer orders salad.
		Run("wait 6", "tap StartButton", "wait 16", "tap MainDoor", "wait 6", "tap Cat(Clone)", "wait 5");
		Assert.Equal("saladlevel", Application.loadedLevelName);
		Assert.Equal(SceneType.SaladScene, SceneStepManager.GetCurrentSceneType());

		// An upward drag tears nothing; downward ones tear the leaves in turn into their places in the bowl.
		Run("drag Leaf1 by 0 300");
		Assert.Equal("Lettuce", GameObject.Find("Leaf1").transform.parent.name);
		for (int id = 1; id <= 4; id++) Run("drag Leaf" + id + " by 0 -300", "wait 1");
		Run("wait 0.5");
		Assert.True(GameObject.Find("Lettuce").GetComponentInChildren<AreaSparks>().camera.enabled);
		foreach (LeafInSalad leaf in Object.FindObjectsOfType<LeafInSalad>())
			Assert.Equal(leaf.ID, leaf.transform.parent.GetComponent<LeafPositionInBowl>().ID);
		Run("wait 4");
		Assert.Equal(SceneType.FridgeScene, SceneStepManager.GetCurrentSceneType());

		// The final scene is seen with the carrot alone and left, then the tomato completes the salad.
		Run("wait 5", "drag Carrot(Clone) Basket", "drag Tomato(Clone) Basket", "tap LeftDoneButton", "wait 6", "drag Carrot(Clone) FinalUtensil",
			"tap FinalUtensil", "wait 1.2", "tap BackButton", "wait 2.5", "drag Tomato(Clone) FinalUtensil", "wait 2");
		Assert.Equal(SceneType.FinalScene, SceneStepManager.GetCurrentSceneType());
		SaladFinalUtensil bowl = UnityObjectHelper.FindObjectByType<SaladFinalUtensil>();
		Assert.Equal(2, bowl.GetIngredientsInSaladBowl().Count);

		// Each shake of the vinegar over the salad makes every ingredient a tenth sourer.
		Run("tap CondimentsTable", "wait 1", "drag condimentVinegar DishArea", "wait 0.5");
		foreach (IngredientBase ingredient in bowl.GetIngredientsInSaladBowl()) Assert.Equal(0.1f, ingredient.GetVinegarLevel(), 3);

		Run("tap DoneButton", "wait 12");
		Assert.Equal(SceneType.EatingTableScene, SceneStepManager.GetCurrentSceneType());
		DishBase dish = DishBase.GetInstance();
		Assert.True(dish.IsDishFinished());
		Assert.Equal(2, dish.GetIngredientList().Count);
		Run("drag Dish Cat(Clone)", "wait 5");
		Assert.True(dish.IsDirty());
	}
}
