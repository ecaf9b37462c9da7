/*
 * Drives the fridge, kitchen table and final scene through typed player commands (drag, tap,
 * wait), in a level registered as "fridgelevel". That level is built by KitchenLevel.Build with a
 * plate as its final utensil. Enter resets the run, silences the game's output, starts the game
 * and registers the level before jumping to the fridge. ToTable builds on Enter by filling the
 * basket and pressing Done. Objects are found by name, spawned ones with "(Clone)", and Parent
 * tells where an ingredient ended up.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The kitchen's shared scenes through the shared builder (KitchenLevel), in a kitchen level registered here alone: it
/// opens at the fridge, and its final utensil is a plate that takes what it gets.</summary>
[Collection("engine")]
public class KitchenTests
{
	/// <summary>
	/// Plate has empty scene hooks and uses itself as the camera point. It reports full from its
	/// first AddIngredient on, and never empties again. It parents each added ingredient under
	/// itself, which is how the tests see the carrot's parent named FinalUtensil.
	/// </summary>
	class Plate : FinalUtensil
	{
		bool full;
		public override void FinalSceneStart() { }
		public override void FinalScenePaused() { }
		public override void FinalUtensilDone() { }
		public override Transform GetCameraPoint() { return transform; }
		public override bool HasIngredientIn() { return full; }
		public override void AddIngredient(IngredientBase anIngredient) { full = true; anIngredient.transform.parent = transform; }
		/// <summary>
		/// Both collider methods act on the plate's own collider through the inherited collider
		/// property.
		/// </summary>
		public override void ActivateCollider() { collider.enabled = true; }
		public override void DesactivateCollider() { collider.enabled = false; }
		public override Vector3 GetIngredientLabelPosition() { return transform.position; }
	}

	static void Level()
	{
		// The builder gets the utensil and dish objects; it adds the Plate to the first and a
		// plain DishBase to the second. The last callback leaves the plate as it is.
		KitchenLevel.Build(CategoryType.Soup, (utensil, dish) =>
		{
			utensil.AddComponent<Plate>();
			dish.AddComponent<DishBase>();
		}, plate => { });
	}

	/// <summary>From the start screen to the open fridge, as a kitchen's opening scene goes on to it.</summary>
	static void Enter()
	{
		NewRun.Start();
		// Game output goes to TextWriter.Null, so the commands print nothing.
		Game.Out = TextWriter.Null;
		Game.Start();
		// The level is registered before GoToScene, so the fridge scene's level can be found when
		// it is asked for.
		Engine.RegisterLevel("fridgelevel", Level);
		Game.Run("wait 0.5");
		SceneStepManager.GoToScene(SceneType.FridgeScene);
		// Waiting 4.7 seconds covers the move into the fridge, which the assert confirms.
		Game.Run("wait 4.7");
		Assert.Equal(SceneType.FridgeScene, SceneStepManager.GetCurrentSceneType());
	}

	/// <summary>The given ingredients into the basket, Done, and on to the kitchen table.</summary>
	internal static void ToTable(params string[] ingredients)
	{
		Enter();
		// Each ingredient is dragged by its spawned name onto the object named Basket.
		foreach (string ingredient in ingredients) Game.Run("drag " + ingredient + "(Clone) Basket");
		Game.Run("tap LeftDoneButton");
		// Six seconds covers Done carrying the basket to the table, and the test expects the
		// cooking scene after it.
		Game.Run("wait 6");
		Assert.Equal(SceneType.CookingScene, SceneStepManager.GetCurrentSceneType());
	}

	static Transform Parent(string name)
	{
		// GameObject.Find returns null for a missing object, so this throws NullReferenceException
		// if the ingredient was never spawned.
		return GameObject.Find(name + "(Clone)").transform.parent;
	}

	[Fact]
	public void FridgeOpensIngredientsGoInTheBasketOrBackTheLeverTurnsThePageDoneTakesThemToTheKitchen()
	{
		Enter();
		// The fridge door is open at a y angle of 270 degrees, checked to one decimal place. Done
		// stays hidden while the basket is empty.
		Assert.Equal(270f, GameObject.Find("FridgeDoorHinge").transform.localRotation.eulerAngles.y, 1);
		Assert.False(AsianKitchenUI.GetUIButtonByType(UIButtonType.LeftDone).IsVisible());
		PagedSwipeContainer shelf = FridgeSceneObjectHelper.GetInstance().pagedeSwipeContainer;
		Assert.Equal(0, shelf.GetCurrentPage());

		// An ingredient in the basket sits in a SlotInContainer, is listed in IngredientsHelper,
		// and makes Done visible.
		Game.Run("drag Carrot(Clone) Basket");
		Assert.NotNull(Parent("Carrot").GetComponent<SlotInContainer>());
		Assert.Equal("Carrot(Clone)", Assert.Single(IngredientsHelper.GetIngredients()).name);
		Assert.True(AsianKitchenUI.GetUIButtonByType(UIButtonType.LeftDone).IsVisible());
		// Dragged up 200 pixels instead of onto the basket, the tomato goes back to a fridge slot
		// within half a second. The basket still holds only the carrot.
		Game.Run("drag Tomato(Clone) by 0 200");
		Game.Run("wait 0.5");
		Assert.NotNull(Parent("Tomato").GetComponent<NewSlotInFridge>());
		Assert.Single(IngredientsHelper.GetIngredients());

		// Pulling the lever down 60 pixels turns the shelf from page 0 to page 1.
		Game.Run("drag Lever by 0 -60");
		Game.Run("wait 0.6");
		Assert.Equal(1, shelf.GetCurrentPage());

		Game.Run("tap LeftDoneButton");
		Game.Run("wait 1");
		// One second after Done, the basket hangs from the panda's container point. Five seconds
		// later the kitchen is open, with the first ingredient on TableSpot0.
		Assert.Equal(Panda.GetInstance().containerPosition, GameObject.Find("Basket").transform.parent);
		Game.Run("wait 5");
		Assert.Equal(SceneType.CookingScene, SceneStepManager.GetCurrentSceneType());
		Assert.Equal("TableSpot0", Parent("Carrot").name);
	}

	[Fact]
	public void KitchenIngredientsGoBackToTheTableIntoTheDishOrToAUtensilsSceneATappedDishShowsTheFinalScene()
	{
		ToTable("Carrot", "Tomato");
		// The second ingredient gets the next spot. Dropped elsewhere, it goes back to that spot's
		// exact position.
		Assert.Equal("TableSpot1", Parent("Tomato").name);
		Game.Run("drag Tomato(Clone) by 0 150");
		Game.Run("wait 0.6");
		Assert.Equal(GameObject.Find("TableSpot1").transform.position, GameObject.Find("Tomato(Clone)").transform.position);

		// A drop on the final utensil keeps the cooking scene. Only the tap opens the final scene,
		// and BackButton returns from it.
		Game.Run("drag Carrot(Clone) FinalUtensil");
		Assert.Equal("FinalUtensil", Parent("Carrot").name);
		Assert.Equal(SceneType.CookingScene, SceneStepManager.GetCurrentSceneType());
		Game.Run("tap FinalUtensil");
		Game.Run("wait 1.2");
		Assert.Equal(SceneType.FinalScene, SceneStepManager.GetCurrentSceneType());
		Game.Run("tap BackButton");
		Game.Run("wait 1.2");
		Assert.Equal(SceneType.CookingScene, SceneStepManager.GetCurrentSceneType());

		// Dropping on the mixer enters the mixer scene at once and marks the mixer as taken.
		Game.Run("drag Tomato(Clone) Mixer");
		Assert.Equal(SceneType.MixerScene, SceneStepManager.GetCurrentSceneType());
		Assert.False(GameObject.Find("Mixer").GetComponent<Utensil>().IsFree());
	}

	[Fact]
	public void FinalFrameCondimentsPouredShakenOrDroppedSeasonTheDishDoneServesIt()
	{
		ToTable("Carrot");
		Game.Run("drag Carrot(Clone) FinalUtensil");
		// Here, with a 1.8 second wait and no tap, the final scene is showing.
		Game.Run("wait 1.8");
		Assert.Equal(SceneType.FinalScene, SceneStepManager.GetCurrentSceneType());
		DishBase dish = DishBase.GetInstance();

		Game.Run("tap CondimentsTable");
		Game.Run("wait 1");
		// The chilli drag with the extra 1.2 adds exactly 0.6 to the dish.
		Game.Run("drag condimentChilli DishArea 1.2");
		Assert.Equal(0.6f, dish.GetDishCondimentsValue(), 3);
		// Each burst of shaking over the dish pours once.
		Game.Run("drag condimentPepper DishArea");
		float seasoned = dish.GetDishCondimentsValue();
		Assert.True(seasoned > 0.6f);
		// Garlic adds 0.3. Soy sauce dragged 300 pixels up, away from the dish, adds nothing.
		Game.Run("drag condimentGarlic DishArea");
		Assert.Equal(seasoned + 0.3f, dish.GetDishCondimentsValue(), 3);
		Game.Run("drag condimentSoySauce by 0 300");
		Assert.Equal(seasoned + 0.3f, dish.GetDishCondimentsValue(), 3);
		// Poured again while its last flow still ends, the bottle shows its flow all through the pour, and as it ends.
		Game.Run("drag condimentSoySauce DishArea 1");
		Game.Run("drag condimentSoySauce DishArea 1");
		Assert.True(GameObject.Find("Flow").renderer.enabled);

		// Done loads the eating level within four seconds. The same dish object survives the load
		// and is marked finished.
		Game.Run("tap DoneButton");
		Game.Run("wait 4");
		Assert.Equal(AsianKitchenSceneName.EatingLevel, Application.loadedLevelName);
		Assert.Same(dish, DishBase.GetInstance());
		Assert.True(dish.IsDishFinished());
	}

	[Fact]
	public void AnIngredientOfAKitchenLeftBeforeTheDishIsDroppedWhenTheNextKitchenTakesOne()
	{
		// A destroyed Unity object compares equal to null. Adding the next ingredient leaves only
		// the tomato, and the destroyed carrot is no longer listed.
		NewRun.Start();
		IngredientBase left = new GameObject("Carrot").AddComponent<Carrot>();
		IngredientsHelper.AddIngredient(left);
		UnityEngine.Object.DestroyImmediate(left.gameObject);
		IngredientBase next = new GameObject("Tomato").AddComponent<Tomato>();
		IngredientsHelper.AddIngredient(next);
		Assert.Same(next, Assert.Single(IngredientsHelper.GetIngredients()));
	}
}
