/*
 * Plays each kitchen utensil through Game.Run command strings, and each fact except the last
 * starts from KitchenTests.ToTable with the ingredients it needs. Drop drags an ingredient clone
 * onto a utensil and checks the scene it opens. Done taps the visible Done button and checks that
 * the game is back in the cooking scene. InPlate finds an object and checks that its parent is a
 * plate on the table. Name builds the NAME#K form that commands use for one of several objects
 * sharing a name, and LightOn reads a stove switch by its ID. The last fact builds its own bare
 * scene to check which taps a detector with a disabled collider receives.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The five utensil scenes through the kitchen's shared builder (KitchenTests' test level), each from the kitchen
/// table: drop an ingredient on the utensil, work it, and it comes back to its plate.</summary>
[Collection("engine")]
public class UtensilTests
{
	static void Drop(string ingredient, string utensil, SceneType scene)
	{
		// The clone's name is the ingredient plus "(Clone)", e.g. Carrot gives Carrot(Clone).
		Game.Run("drag " + ingredient + "(Clone) " + utensil);
		Assert.Equal(scene, SceneStepManager.GetCurrentSceneType());
	}

	static void Done()
	{
		// Done has to be visible before the tap, and one second afterwards the scene must be
		// CookingScene again.
		Assert.True(AsianKitchenUI.GetUIButtonByType(UIButtonType.Done).IsVisible());
		Game.Run("tap DoneButton");
		Game.Run("wait 1");
		Assert.Equal(SceneType.CookingScene, SceneStepManager.GetCurrentSceneType());
	}

	static T InPlate<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		// A missing object or one without a parent throws here, failing the test; the parent must
		// carry PlateOnTable.
		Assert.NotNull(go.transform.parent.GetComponent<PlateOnTable>());
		return go.GetComponent<T>();
	}

	/// <summary>The player's name of a piece: NAME#K, the K-th active object of that name.</summary>
	static string Name(Transform piece)
	{
		// Counts same-named objects in FindObjectsOfType order until it meets the piece; ++k > 0
		// is always true and only advances the count. If the piece is the second one named Carrot,
		// the result is Carrot#2; if it is never met, the bare name comes back.
		int k = 0;
		foreach (Transform t in Object.FindObjectsOfType<Transform>())
			if (t.name == piece.name && ++k > 0 && t == piece) return piece.name + "#" + k;
		return piece.name;
	}

	static bool LightOn(int id)
	{
		// The first switch with that ID decides the result; when no switch has the ID, the result
		// is off.
		foreach (StoveSwitch light in Object.FindObjectsOfType<StoveSwitch>()) if (light.switchID == id) return light.IsOn();
		return false;
	}

	[Fact]
	public void KnifeSwipesCutTheIngredientAfterTheTutorialUpToItsMaximumThenItGoesBack()
	{
		KitchenTests.ToTable("Carrot");
		Drop("Carrot", "CuttingBoard", SceneType.CuttingBoardScene);
		Game.Run("tap Knife");
		Game.Run("wait 4.5");
		tk2dSprite finger = GameObject.Find("Finger").GetComponent<tk2dSprite>();
		// After the knife's tutorial the finger hint is showing, with alpha above 0.
		Assert.True(finger.color.a > 0f);
		IngredientBase carrot = GameObject.Find("Carrot(Clone)").GetComponent<IngredientBase>();
		// Each step of a swipe that crosses a piece cuts it in two.
		Game.Run("drag Carrot(Clone) by 0 -150");
		// Each cut adds one slice piece, so there is always one more piece than cuts, e.g. 1 cut
		// gives 2 pieces.
		Assert.Equal(carrot.GetNumberOfSlice() + 1, carrot.GetComponentsInChildren<SliceableBehavior>().Length);
		Assert.True(AsianKitchenUI.GetUIButtonByType(UIButtonType.Done).IsVisible());
		// Up to four more swipes, each on the first slice piece by its NAME#K name, stopping once
		// the maximum is reached.
		for (int i = 0; i < 4 && carrot.GetNumberOfSlice() < carrot.maximumSliceNumber; i++) Game.Run("drag " + Name(carrot.GetComponentInChildren<SliceableBehavior>().transform) + " by 0 -150");
		Assert.Equal(carrot.maximumSliceNumber, carrot.GetNumberOfSlice());
		// At the maximum the board sends the carrot back on its own within 2.5 seconds: the finger
		// fades to alpha 0 and the carrot lies cut in its plate.
		Game.Run("wait 2.5");
		Assert.Equal(0f, finger.color.a, 3);
		Assert.Equal(SceneType.CookingScene, SceneStepManager.GetCurrentSceneType());
		Assert.True(InPlate<IngredientBase>("Carrot(Clone)").IsCut());
		// Cut to its maximum, it cuts no more, but a swipe shows Done, which takes it back.
		Drop("Carrot", "CuttingBoard", SceneType.CuttingBoardScene);
		Game.Run("tap Knife");
		Game.Run("wait 1");
		Game.Run("drag Carrot(Clone) by 0 -150");
		Assert.Equal(carrot.maximumSliceNumber, carrot.GetNumberOfSlice());
		Done();
		InPlate<IngredientBase>("Carrot(Clone)");
	}

	[Fact]
	public void GraterRubbedGratesTheIngredientIntoAGratedOneThatIsPickedUpFromItsPlateByItsPieces()
	{
		KitchenTests.ToTable("Tomato");
		Drop("Tomato", "CuttingBoard", SceneType.CuttingBoardScene);
		Game.Run("tap Gratter");
		Game.Run("wait 2");
		// One rub up and down the grater grates the tomato; after Done the tomato object is gone
		// and a grated ingredient takes its place.
		Game.Run("drag GratterMotion by 0 100");
		Game.Run("drag GratterMotion by 0 -100");
		Done();
		Assert.Null(GameObject.Find("Tomato(Clone)"));
		Assert.True(InPlate<GrattedIngredient>("GrattedIngredient(Clone)").IsGratted());
		// Refused by the board, it goes back to its plate; its label shows, with no error line.
		Assert.DoesNotContain("Error:", NewRun.Logged("drag GrattedPiece(Clone) CuttingBoard", "wait 1"));
		InPlate<GrattedIngredient>("GrattedIngredient(Clone)");
		// Dragging only the grated piece moves the whole grated ingredient under FinalUtensil.
		Game.Run("drag GrattedPiece(Clone) FinalUtensil");
		Assert.Equal("FinalUtensil", GameObject.Find("GrattedIngredient(Clone)").transform.parent.name);
	}

	[Fact]
	public void FryingPanFriesTheEggSunnySideUpWhileTheSwitchIsOnItsHandleTossesItOffThenDone()
	{
		KitchenTests.ToTable("Egg");
		// Before a utensil is used, a drag plays a utensil's hint: the pan's toss, with nothing in the pan to toss.
		GameObject.Find("FryingPan").GetComponent<Utensil>().PlayHintAnimation();
		// No error is logged while the toss plays on the empty pan.
		Assert.DoesNotContain("Error:", NewRun.Logged("wait 0.5"));
		Drop("Egg", "FryingPan", SceneType.FryingPanScene);
		Game.Run("wait 1.5");
		// 1.5 seconds after the drop, stove light 1 is on while the switch's animation is not
		// playing, and the egg is sunny side up and animated.
		Assert.True(LightOn(1));
		Assert.False(GameObject.Find("StoveSwitch1").animation.isPlaying);
		Egg egg = GameObject.Find("Egg(Clone)").GetComponent<Egg>();
		Assert.Equal(EggState.SunnyAnimated, egg.GetEggState());
		// Tapping the pan plays its toss, and a second later the egg has started cooking.
		Game.Run("tap pan");
		Assert.True(GameObject.Find("pan").animation.isPlaying);
		Game.Run("wait 1");
		Assert.True(egg.GetCookedLevel() > 0f);
		// Switching off puts light 1 out; after Done the egg is plain Sunny in its plate.
		Game.Run("tap Switch");
		Assert.False(LightOn(1));
		Done();
		Assert.Equal(EggState.Sunny, InPlate<Egg>("Egg(Clone)").GetEggState());
	}

	[Fact]
	public void FryingPanSwitchedOffBeforeItsHeatComesOnStaysOff()
	{
		KitchenTests.ToTable("Egg");
		Drop("Egg", "FryingPan", SceneType.FryingPanScene);
		// The switch is tapped at once, before the 1.5 seconds in which the heat comes on, and the
		// light stays off.
		Game.Run("tap Switch");
		Game.Run("wait 1.5");
		Assert.False(LightOn(1));
	}

	[Fact]
	public void OvenDrawerTakesTheIngredientTheDoorClosesTheSwitchBakesItAndTheOvenOpensWhenDone()
	{
		KitchenTests.ToTable("Tomato", "Carrot");
		Drop("Tomato", "Oven", SceneType.OvenScene);
		Game.Run("wait 3");
		// After 3 seconds the tomato sits in the drawer tray; tapping Drawer shuts it before the
		// switch is used.
		Assert.Equal("DrawerTray", GameObject.Find("Tomato(Clone)").transform.parent.name);
		Game.Run("tap Drawer");
		Game.Run("wait 1.5");
		Game.Run("tap OvenSwitch");
		// 5.5 seconds of baking push the cooked level past 0.8 while the oven scene is still open;
		// 4 seconds more return to the cooking scene with the tomato in its plate.
		Game.Run("wait 5.5");
		Assert.True(GameObject.Find("Tomato(Clone)").GetComponent<IngredientBase>().GetCookedLevel() > 0.8f);
		Assert.Equal(SceneType.OvenScene, SceneStepManager.GetCurrentSceneType());
		Game.Run("wait 4");
		Assert.Equal(SceneType.CookingScene, SceneStepManager.GetCurrentSceneType());
		InPlate<IngredientBase>("Tomato(Clone)");
		// An ingredient held over the oven while its door still closes: the oven's hint stops the door's turn.
		Game.Run("wait 0.5");
		Transform door = GameObject.Find("OvenDoor").transform;
		// One pressed frame on the carrot, then two over the oven, hold the carrot over the oven
		// while its door is still turning.
		foreach (string at in new[] { "Carrot(Clone)", "Oven", "Oven" })
		{
			Input.SetMouse(Camera.main.WorldToScreenPoint(GameObject.Find(at).collider.bounds.center), true);
			Game.Frame();
		}
		// The door's rotation at the moment of the hint has to stay the same for the next 0.5
		// seconds.
		Quaternion hinted = door.localRotation;
		Game.Run("wait 0.5");
		Assert.Equal(hinted, door.localRotation);
	}

	[Fact]
	public void AFishBakedAgainGoesOnFromTheLevelItHad()
	{
		KitchenTests.ToTable("Fish");
		IngredientBase fish = GameObject.Find("Fish(Clone)").GetComponent<IngredientBase>();
		Drop("Fish", "Oven", SceneType.OvenScene);
		Game.Run("wait 3");
		Game.Run("tap Drawer");
		Game.Run("wait 1.5");
		Game.Run("tap OvenSwitch");
		Game.Run("wait 2");
		float baked = fish.GetCookedLevel();
		Assert.True(baked > 0f);
		Game.Run("tap OvenSwitch");
		Done();
		// The second bake carries on from the level the first one reached, so one more second
		// leaves the fish above that level.
		Drop("Fish", "Oven", SceneType.OvenScene);
		Game.Run("wait 3");
		Game.Run("tap Drawer");
		Game.Run("wait 1.5");
		Game.Run("tap OvenSwitch");
		Game.Run("wait 1");
		Assert.True(fish.GetCookedLevel() > baked);
	}

	[Fact]
	public void MixerBlendsTheIngredientIntoAMixtureThatIsPickedUpFromItsPlateByItsPiece()
	{
		KitchenTests.ToTable("Carrot");
		Drop("Carrot", "Mixer", SceneType.MixerScene);
		Game.Run("wait 2");
		Game.Run("tap MixerButton");
		Game.Run("wait 3.5");
		Done();
		Assert.Null(GameObject.Find("Carrot(Clone)"));
		MixtureIngredient mixture = InPlate<MixtureIngredient>("Mixture(Clone)");
		// The mixture lies flat and animated and keeps the carrot's ingredient type.
		Assert.Equal(MixtureState.MixtureFlatAnimated, mixture.GetMixtureState());
		Assert.Equal(IngredientType.Carrot, mixture.ingredientType);
		Game.Run("drag Mixture(Clone) FinalUtensil");
		Assert.Equal("FinalUtensil", mixture.transform.parent.name);
	}

	[Fact]
	public void MixerWhisksTheEggWhoseJuiceFriedThroughSetsIntoAnOmelette()
	{
		KitchenTests.ToTable("Egg");
		Drop("Egg", "Mixer", SceneType.MixerScene);
		Game.Run("wait 2");
		Game.Run("tap MixerButton");
		Game.Run("wait 3.5");
		Done();
		Egg egg = InPlate<Egg>("Egg(Clone)");
		// Whisking turns the egg into OmeletteJuice; ten seconds of frying with light 1 on set it
		// into an Omelette, and Done keeps that state.
		Assert.Equal(EggState.OmeletteJuice, egg.GetEggState());
		Drop("Egg", "FryingPan", SceneType.FryingPanScene);
		Game.Run("wait 1.5");
		Assert.True(LightOn(1));
		Game.Run("wait 10");
		Assert.Equal(EggState.Omelette, egg.GetEggState());
		Game.Run("tap Switch");
		Done();
		Assert.Equal(EggState.Omelette, InPlate<Egg>("Egg(Clone)").GetEggState());
	}

	[Fact]
	public void BoilingPotBoilsTheEggOnItsBurnerAndShellsItWhenDone()
	{
		KitchenTests.ToTable("Egg");
		Drop("Egg", "BoilingPot", SceneType.CookingPotScene);
		// Dropping the egg in the pot lights burner 2 at once, with the egg boiling in its shell;
		// after 3.2 seconds its cooked level passes 0.2.
		Assert.True(LightOn(2));
		Egg egg = GameObject.Find("Egg(Clone)").GetComponent<Egg>();
		Assert.Equal(EggState.BoiledWithShell, egg.GetEggState());
		Game.Run("wait 3.2");
		Assert.True(egg.GetCookedLevel() > 0.2f);
		Done();
		// Done turns burner 2 off and shells the egg.
		Assert.False(LightOn(2));
		Assert.Equal(EggState.BoiledWithoutShell, InPlate<Egg>("Egg(Clone)").GetEggState());
	}

	[Fact]
	public void ADetectorWhoseColliderIsOffTakesItsPiecesTouchesWhileItsDragIsOnButNotAPieceWithADetectorOfItsOwn()
	{
		NewRun.Start();
		Game.Out = TextWriter.Null;
		// A bare scene: a camera at z -10, a root whose box collider is disabled and which has a
		// Drag3d, a child Piece with its own box, and a touchable child Own at x 2.
		Kit.Cam(new GameObject("Camera"), true).transform.position = new Vector3(0f, 0f, -10f);
		GameObject root = new GameObject("Root");
		Kit.Box(root, 1f, 1f).enabled = false;
		Drag3d drag = Kit.Add<Drag3d>(root, "normal", Vector3.forward);
		GameObject piece = new GameObject("Piece");
		piece.transform.parent = root.transform;
		Kit.Box(piece, 1f, 1f);
		GameObject own = new GameObject("Own");
		own.transform.parent = root.transform;
		own.transform.position = new Vector3(2f, 0f, 0f);
		Kit.Touchable(own, 1f, 1f);
		int touches = 0;
		// Counts the touches that the root's input detector reports.
		root.GetComponent<UnityInputDetectorBehaviour>().OnTouch += touch => touches++;

		// Piece has no detector, so its tap counts at the root; Own has its own detector, so its
		// tap does not; once the drag is disabled, Piece's tap no longer counts.
		Game.Run("tap Piece");
		Assert.Equal(1, touches);
		Game.Run("tap Own");
		Assert.Equal(1, touches);
		drag.enabled = false;
		Game.Run("tap Piece");
		Assert.Equal(1, touches);
	}
}
