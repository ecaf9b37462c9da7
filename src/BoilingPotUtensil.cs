using UnityEngine;

/// <summary>
/// Pot of boiling water in the kitchen. The ingredient is put in the pot and boils (the pot's stove,
/// switch 2, burns meanwhile); the pieces can be stirred with the spoon. The Done button shows after
/// timeForDoneButton seconds; when done the pot is emptied and cools down.
/// </summary>
public class BoilingPotUtensil : Utensil {

	public int stoveSwitchID = 2;
	public float timeForDoneButton = 3f;
	private Pot pot;
	private bool isFree = true;

	void Start () {
		pot = GetComponentInChildren<Pot>();
	}

	public override void UtensilStart() {
		isFree = false;
		pot.PrepareIngredientForThePot(ingredientInUse);
		pot.ActivateColliders();
		pot.PutIngredientInThePot(ingredientInUse);
		ingredientInUse.AdaptIngredientBasedOnFilter(GetComponentInChildren<FitInSpace>());
		pot.StartCooking();
		pot.ActivateSpoonCollider();
		TurnStove(true);
		// The pieces start to float once they have settled in the pot.
		Invoke("ActivateIngredientBoilingPhysic", 1f);
		Invoke("DisplayDoneButton", timeForDoneButton);
	}

	private void ActivateIngredientBoilingPhysic() {
		pot.ActivateIngredientBoilingPhysics();
	}

	private void DisplayDoneButton() {
		UtensilScene scene = SceneStepManager.GetSceneByType(GetUtensilSceneType()) as UtensilScene;
		if(scene != null) {
			scene.ShowUIDoneButton();
		}
	}

	public override void UtensilDone() {
		CancelInvoke("ActivateIngredientBoilingPhysic");
		CancelInvoke("DisplayDoneButton");
		pot.EndUsing();
		TurnStove(false);
		ingredientInUse.transform.parent = null;
		ingredientInUse.ResetIngredientComponents();
	}

	private void TurnStove(bool on) {
		CookingScene cookingScene = SceneStepManager.GetSceneByType(SceneType.CookingScene) as CookingScene;
		if(cookingScene == null) {
			return;
		}
		if(on) {
			cookingScene.TurnOnSwitch(stoveSwitchID);
		} else {
			cookingScene.TurnOffSwitch(stoveSwitchID);
		}
	}

	public override Transform GetCameraPoint() {
		return transform.FindChild("utensilCamera");
	}

	public override Vector3 GetIngredientLabelPosition() {
		return transform.FindChild("IngredientLabelPosition").position;
	}

	public override bool IsFree() {
		return isFree;
	}

	public override void SetIsFreeTo(bool b) {
		isFree = b;
	}

	public override void PlayUtensilAnimation() {
		if(animation != null) {
			animation.Play();
		}
	}

	public override void StopUtensilAnimation() {
		if(animation != null) {
			animation.Stop();
		}
	}
}
