/*
 * Runs the soup pot's final cooking step. Added ingredients are collected into the pot. When the
 * final scene starts, it disables its own collider, starts the spoon, the pot rotation and delayed
 * boiling physics, blends the ingredient colors into the soup, starts cooking and turns on stove
 * switch 3. Pausing undoes that setup and re-enables colliders, while finishing undoes it and
 * moves the ingredients and the soup color into the dish. Milk reaching the dish recolors the pot
 * through a condiment event subscribed in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoupFinalUtensil : FinalUtensil {

	private bool finalSceneStarted;
	private Pot cookingPot;
	private List<IngredientBase> ingredients; 
	private Condiments condimentManager;

	private DishBase soupDish = null;
	private Color ingredientsResultColor;
	public Color MilkColor;

	private bool hasIngredientIn = false;
	/// <summary>
	/// Set from outside through SetHaveEverTurnedOffSwitch; once true, the delayed blink check
	/// never starts the switch blinking.
	/// </summary>
	private bool haveSwitchEverBeenOff;


	// Use this for initialization
	void Start () {
		haveSwitchEverBeenOff = false;
		cookingPot = GetComponentInChildren<Pot>();
		ingredients = new List<IngredientBase>();
		condimentManager = GetComponentInChildren<Condiments>();
		ingredientsResultColor = new Color(0f, 0f, 0f, 0f);

		ListenToCondiments();

		soupDish = GetComponentInChildren<DishBase>();
	}
	private void ListenToCondiments(){
		ICondiment[] condiments = GetComponentsInChildren<ICondiment>();

		foreach(ICondiment condiment in condiments){
			condiment.OnCondimentInDish += OnCondimentInDish;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
	public bool IsFinalStartRunning(){
		return this.finalSceneStarted;
	}
	
	/// <summary>
	/// The ingredient is prepared for the pot and placed after the pot's colliders are enabled. It
	/// is then fitted to the FitInSpace child and recorded for color mixing and the later move to
	/// the dish.
	/// </summary>
	public override void AddIngredient(IngredientBase anIngredient){
		hasIngredientIn = true;

		cookingPot.PrepareIngredientForThePot(anIngredient);

		cookingPot.ActivateColliders();

		cookingPot.PutIngredientInThePot(anIngredient);

		anIngredient.AdaptIngredientBasedOnFilter(GetComponentInChildren<FitInSpace>());
		ingredients.Add(anIngredient);
	}

	//触发最终工具的场景
	public override void FinalSceneStart(){
		this.finalSceneStarted = true;

		DesactivateCollider ();

		PrepareSoupPot();

		PrepareSoupColorChange();

		ActivatePotAndButton();

		ActivateButtonCollider ();
	}
	public void ActivateButtonCollider(){
		GetComponentInChildren<ButtonOnOff>().collider.enabled = true;
	}
	public void DeactivateButtonCollider(){
		GetComponentInChildren<ButtonOnOff>().collider.enabled = false;
	}
	private void PrepareSoupPot(){
		cookingPot.ActivateSpoonCollider();
		cookingPot.ActivateRotatingPotSoup();

		// Boiling physics are enabled one second later, after the spoon and rotation have been set
		// up.
		Invoke("ActivateIngredientBoilingPhysic", 1f);
	}
	private void PrepareSoupColorChange(){
		ingredientsResultColor = ComputeIngredientsResultColor();

		cookingPot.SetToMixColor(ingredientsResultColor);
	}
	private void ActivateIngredientBoilingPhysic(){
		cookingPot.ActivateIngredientBoilingPhysics();
	}

	/// <summary>
	/// Weighted average by colorStrenght: red (1,0,0) with strength 1 and blue (0,0,1) with
	/// strength 3 give a total of 4, so r is 0.25 and b is 0.75. Alpha takes the Color
	/// constructor's default of 1.
	/// </summary>
	private Color ComputeIngredientsResultColor(){
		float rValue = 0f, gValue = 0f, bValue = 0f;
		float totalStrength = 0f;

		foreach(IngredientBase ingredient in ingredients){
			totalStrength += ingredient.colorStrenght;
		}

		foreach(IngredientBase ingredient in ingredients){
			rValue += ingredient.color.r * (ingredient.colorStrenght/totalStrength);
			gValue += ingredient.color.g * (ingredient.colorStrenght/totalStrength);
			bValue += ingredient.color.b * (ingredient.colorStrenght/totalStrength);
		}

		return new Color(rValue, gValue, bValue);
	}


	private void ActivatePotAndButton(){
		cookingPot.StartCooking();

		CookingScene cookingScene = SceneStepManager.GetSceneByType(SceneType.CookingScene) as CookingScene;

		if(cookingScene != null){
			cookingScene.TurnOnSwitch(3);

			// Five seconds later the switch starts blinking, unless it has been turned off by
			// then.
			Invoke("TriggerSwitchBlinking", 5f);
		}

	}
	private void TriggerSwitchBlinking(){
		if(!haveSwitchEverBeenOff){
			GetComponentInChildren<StoveSwitch>().StartSwitchBlinking();
		}
	}
	/// <summary>
	/// Reverses FinalSceneStart: the utensil collider returns after the two-second delay,
	/// ingredients leave pot physics, the soup stops rotating, cooking stops, switch 3 turns off
	/// and the button can no longer be pressed.
	/// </summary>
	public override void FinalScenePaused(){
		this.finalSceneStarted = false;
		ActivateCollider();
		cookingPot.ActivateColliders();
		cookingPot.DeactivatePotIngredientPhysics();
		cookingPot.DeactivateRotatingPotSoup();

		ResetIngredientPhysicInPot();
		StopSoupRotating();

		cookingPot.StopCooking();
		TurnButtonOff();

		DeactivateButtonCollider();
	}
	public void SetHaveEverTurnedOffSwitch(){
		haveSwitchEverBeenOff = true;
	}
	private void TurnButtonOff(){
		CookingScene cookingScene = UnityObjectHelper.FindObjectByType<CookingScene>();
		
		if(cookingScene != null){
			cookingScene.TurnOffSwitch(3);
		}
	}
	private void ResetIngredientPhysicInPot(){
		foreach(IngredientBase ingredient in ingredients){
			ingredient.ResetIngredientPhysicInPot();
		}
	}
	private void StopSoupRotating(){
		PotSoup soup = GetComponentInChildren<PotSoup>();
		soup.DesactivatePotSoup();
	}

	/**
	 * 最终场景完成
	 **/

	public override void FinalUtensilDone(){
		this.finalSceneStarted = false;

		//1：恢复锅
		cookingPot.ActivateColliders();
		cookingPot.DeactivatePotIngredientPhysics();
		cookingPot.DeactivateRotatingPotSoup();

		ResetIngredientPhysicInPot();
		StopSoupRotating();
		cookingPot.StopCooking();

		//2：准备盘子
		PrepareDish();
	}

	/// <summary>
	/// The dish liquid takes the pot soup's _AddColor and the ingredients are moved in. Every
	/// rigidbody, collider and PhysicDragInPot under the dish's renderers is then destroyed,
	/// including those of ingredients just parented under it.
	/// </summary>
	private void PrepareDish(){

		Debug.Log("SoupFinalScene.PrepareDish");

		SoupDish dish = DishBase.GetInstance() as SoupDish;
 
		dish.StartSmokeParticle();

		dish.AssignColorToLiquid(GetComponentInChildren<PotSoup>().renderer.material.GetColor("_AddColor"));

		PutIngredientInDish();

		Renderer[] meshes = dish.GetComponentsInChildren<Renderer>();
		foreach(Renderer mesh in meshes){
			if(mesh.rigidbody != null){
				GameObject.Destroy(mesh.rigidbody);
			}
			if(mesh.collider != null){
				GameObject.Destroy(mesh.collider);
			}
			if(mesh.GetComponent<PhysicDragInPot>() != null){
				GameObject.Destroy(mesh.GetComponent<PhysicDragInPot>());
			}
		}
	}

	private void PutIngredientInDish(){
		foreach(IngredientBase ingredient in ingredients){
			ingredient.ResetIngredientComponents();
			
			DishBase dish = GetComponentInChildren<DishBase>();
			dish.AddIngredientToList(ingredient);
			
			Transform ingredientPos = dish.transform.Find("ingredientPosition");
			if(ingredientPos != null){
				ingredient.transform.position = ingredientPos.position;
				ingredient.transform.parent = ingredientPos;
				// Each ingredient is placed at the dish's ingredientPosition child and scaled down
				// by 3.5, so a scale of 1 becomes about 0.29. Without that child the ingredient is
				// listed but not moved.
				ingredient.transform.localScale /= 3.5f;
			}
		}
	}

	public override Transform GetCameraPoint(){
		return transform.Find("finalSceneCamera").transform;
	}

	/// <summary>
	/// Re-enabling is delayed two seconds; DesactivateCollider cancels a pending one.
	/// </summary>
	public override void ActivateCollider(){
		Invoke("EnableCollider", 2.0f);
	}
	private void EnableCollider(){
		this.GetComponent<Collider>().enabled = true;
	}
	public override void DesactivateCollider(){
		CancelInvoke("EnableCollider");
		this.GetComponent<Collider>().enabled = false;
	}
	public override Vector3 GetIngredientLabelPosition(){
		return transform.FindChild("labelPosition").position;
	}
	public override bool HasIngredientIn(){
		return hasIngredientIn;
	}
	/// <summary>
	/// Only the object named condimentMilk changes the pot, to the MilkColor set on this component.
	/// </summary>
	private void OnCondimentInDish(ICondiment condiment){
		if(condiment.name == "condimentMilk"){
			cookingPot.SetToMilkColor(MilkColor);
		}
	}
}
