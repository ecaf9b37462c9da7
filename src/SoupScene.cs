/*
 * Runs the soup step: starts the pot, brings the cube table in, counts cubes dropped into the
 * soup, and ends the step after the third cube or when Done is touched. Ending sends the table out
 * and stops the pot. The table then calls OnTableDissapeared, which turns off the cube camera and
 * moves to the fridge scene one second later.
 */
using UnityEngine;

public class SoupScene : AsianKitchenScene {
	
	public SoupFinalUtensil soupFinalScene;
	Pot cookingPot;
	BuyongTable table;
	int cubeInPot;
	
	// Use this for initialization
	void Start () {
		cookingPot = soupFinalScene.GetComponentInChildren<Pot>();
		table = GetComponentInChildren<BuyongTable>();
		ListenToBuyongCube();
		OnBeingDestroyed += CheckButtonsOnDestroy;
	}

	void ListenToBuyongCube() {
		BuyongCube[] cubes = GetComponentsInChildren<BuyongCube>();
		foreach (BuyongCube cube in cubes) {
			cube.OnCubeFallInSoup += OnCubeFallInSoup;
		}
	}

	void OnCubeFallInSoup() {
		cubeInPot++;
		// The Done button appears with the first cube, so at least one cube must be in the soup
		// before the step can be ended early.
		if (cubeInPot==1) {
			AsianKitchenUI.GetUIButtonByType(UIButtonType.Done).OnUIButtonTouch += OnUIButtonTouch;
			AsianKitchenUI.GetUIButtonByType(UIButtonType.Done).ShowButton();
		}
		if (cubeInPot==3) {
			HideUIButton();
			BuyongSceneDone();
		}
	}

	void HideUIButton() {
		AsianKitchenUI.GetUIButtonByType(UIButtonType.Done).HideButton();
		AsianKitchenUI.GetUIButtonByType(UIButtonType.Done).OnUIButtonTouch -= OnUIButtonTouch;
	}

	void OnUIButtonTouch(UIButtonType buttonType) {
		HideUIButton();
		// Drops any Invoke calls still pending on this component.
		CancelInvoke();
		// The step is over: cubes that still fall in do not end it again.
		foreach (BuyongCube cube in GetComponentsInChildren<BuyongCube>()) {
			// Only cubes still under this scene are found; cubes that fell in were detached by
			// their own FallInSoup.
			cube.OnCubeFallInSoup -= OnCubeFallInSoup;
		}
		BuyongSceneDone();
	}
	
	public override void InitializeScene() {
		cookingPot.ActivateColliders();
		soupFinalScene.collider.enabled=false;
		soupFinalScene.ActivateButtonCollider();
	}
	
	public override void StartScene() {
		cookingPot.StartCooking();
		FinalScene.GetFinalScene().GetComponentInChildren<ButtonOnOff>().SetButtonOn();
		GetComponentInChildren<BuyongManager>().ActivateCamera();
		table.TableComeToScreen();
	}

	void BuyongSceneDone() {
		table.TableLeaveScreen();
		StopPotCooking();
	}

	void StopPotCooking() {
		cookingPot.ActivateColliders();
		cookingPot.DeactivatePotIngredientPhysics();
		cookingPot.DeactivateRotatingPotSoup();
		cookingPot.StopCooking();

		CookingScene cookingScene = SceneStepManager.GetSceneByType(SceneType.CookingScene) as CookingScene;
		if (cookingScene!=null) {
			cookingScene.TurnOffSwitch(3);
		}
	}

	public void OnTableDissapeared() {
		GetComponentInChildren<BuyongManager>().DeactivateCamera();
		Invoke("GoToFridgeScene",1f);
	}

	void GoToFridgeScene () {
		soupFinalScene.DeactivateButtonCollider();
		soupFinalScene.collider.enabled = true;
		SceneStepManager.GoToScene(SceneType.FridgeScene,TransitionType.Directly);
	}

	void RemoveObjectFromEatingScene() {
		AnimalManager.GetAnimal().transform.position = new Vector3(25,18,11);
		DishBase.GetInstance().transform.position = new Vector3(150,90,60);
	}

	void CheckButtonsOnDestroy() {
		if (AsianKitchenUI.GetUIButtonByType(UIButtonType.Done).IsVisible()) {
			HideUIButton();
		}
		// The handler removes itself, so it runs once per subscription.
		OnBeingDestroyed -= CheckButtonsOnDestroy;
	}
}
