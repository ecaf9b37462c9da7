/*
 * Runs the wok's final cooking step. Added ingredients drop from a fall point, and LateUpdate
 * corrects their fall for a second. Starting the scene disables the collider, enables the spoon
 * drag, turns the wok on and wires the vinegar and soy-sauce condiments once. Turning the wok on
 * or off switches oil, smoke, sound, oil color and stripe fading together, and Update ramps
 * mixture animation speed from the last switch time. Finishing turns the wok off, moves the
 * ingredients into the dish and destroys the FallDownCondiment objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class WokFinalUtensil : FinalUtensil {

	private List<IngredientBase> ingredientInUse;
	public bool turnOnCreateBubble = false;
	private Transform piecesFallDownPosition;
	private CondimentsManager condimentTable;
	private Camera condimentCamera;
	private bool IsWokFinalSeceneStart = false;
	private bool isWokTurnedOn;
	/// <summary>
	/// Times of the latest TurnOnWok and TurnOffWok; the mixture animation ramps are measured from
	/// these.
	/// </summary>
	private float turnOnTime;
	private float turnOffTime;
	/// <summary>
	/// Length in seconds of the mixture speed ramp, used as the divisor in both ramps.
	/// </summary>
	public float animationDuration;
	/// <summary>
	/// Passed to each ingredient's stripe fade as its total duration every time the wok turns on.
	/// </summary>
	public float duration;
	public bool TestMode = false;
	private Condiments wokCondiments;
	private IngredientBase ingredientPutIn;
	private bool hasIngredientIn = false;
	private bool ingredientFallingIn = false;
	/// <summary>
	/// Set by the first TurnOffWok; once true, the delayed blink check started by FinalSceneStart
	/// does nothing.
	/// </summary>
	private bool haveEverBeenTurnedOff;


	// Use this for initialization
	void Start () {
		ingredientInUse = new List<IngredientBase>();
		wokCondiments = GetComponentInChildren<Condiments>();
		haveEverBeenTurnedOff = false;
	}
	// Update is called once per frame
	void Update () {
		// Runs every frame, but each ramp only changes speed within animationDuration of the last
		// switch, leaving the last speed in place afterwards.
		if(isWokTurnedOn){
			foreach(IngredientBase ingredient in ingredientInUse){
				if(ingredient.GetComponent<MixtureIngredient>() != null){
					StartMixtureAnimation(ingredient.GetComponent<MixtureIngredient>());
				}
			}
		}
		else{
			foreach(IngredientBase ingredient in ingredientInUse){
				if(ingredient.GetComponent<MixtureIngredient>() != null){
					StopMixtureAnimation(ingredient.GetComponent<MixtureIngredient>());
				}
			}
		}
	}

	/// <summary>
	/// Runs after every Update of the frame, and only while ingredientFallingIn is set and an
	/// ingredient has been added.
	/// </summary>
	private void LateUpdate(){
		if(ingredientFallingIn && ingredientPutIn != null){
			ingredientPutIn.ControlFallingDirection();
		}
	}
	
	public override void FinalSceneStart(){
		IsWokFinalSeceneStart = true;
		DesactivateCollider();	
		
		GetComponentInChildren<wokCustomDrag3d>().SetIsWokSceneStarted(true);
		// TurnOnWok also turns on stove switch 4, restarts the stripe fade and starts the frying
		// effects.
		TurnOnWok();

		Invoke("TriggerSwitchBlinking", 5f);

		InitializeCondiments();
	}
	private void TriggerSwitchBlinking(){
		if(!haveEverBeenTurnedOff){
			GetComponentInChildren<StoveSwitch>().StartSwitchBlinking();
		}
	}
	/// <summary>
	/// Pausing leaves the on or off state of the wok as it is but stops the oil particle and the
	/// spoon drag; the collider returns after two seconds.
	/// </summary>
	public override void FinalScenePaused(){
		IsWokFinalSeceneStart = false;
		ActivateCollider();	


		GetComponentInChildren<wokCustomDrag3d>().SetIsWokSceneStarted(false);
		GetComponentInChildren<oilControl>().PlayOilParticle(false);

	}
	public override void FinalUtensilDone(){
		TurnOffWok();	
		IsWokFinalSeceneStart = false;
		GetComponentInChildren<WokDish>().StartSmokeParticle();
		GetComponentInChildren<wokCustomDrag3d>().SetIsWokSceneStarted(false);
		PutIngredientInDish();
		MakeAllCondimentsInvisible();
		DisableSimulateSpoon();
	}
	public override Transform GetCameraPoint(){
		return transform.FindChild("wokSceneCamera");
	}
	
	public override void AddIngredient(IngredientBase anIngredient) {
		hasIngredientIn = true;

		ingredientPutIn = anIngredient;
		ingredientInUse.Add(anIngredient);
		piecesFallDownPosition = transform.FindChild("piecesFallDownPosition");
		
		PutIngredientInTheWok(anIngredient);
	}
	
	public override void ActivateCollider(){
		Invoke("EnableCollider", 2.0f);
	}
	private void EnableCollider(){
		collider.enabled = true;
	}
	/// <summary>
	/// Ingredient colliders are disabled too, while ActivateCollider only re-enables the wok's own
	/// collider.
	/// </summary>
	public override void DesactivateCollider(){
		CancelInvoke("EnableCollider");
		collider.enabled = false;
		foreach(IngredientBase ingredient in ingredientInUse){
			ingredient.collider.enabled = false;
		}
	}
	public override Vector3 GetIngredientLabelPosition(){
		return transform.FindChild("LablePosition").position;
	}
	
	private void PutIngredientInTheWok(IngredientBase ingredient){
		ingredientFallingIn = true;

		ingredient.PutIngredientInTheWok();
		ingredient.AdaptIngredientBasedOnFilter(GetComponentInChildren<FitInSpace>());
		GetComponentInChildren<SoundsContainerInWok>().PlayAudio("ItemInWokSoundContainer");

		// The ingredient starts at the IngredientFallPosition child with its pieces gathered at
		// one point before falling.
		ingredient.transform.position = transform.FindChild("IngredientFallPosition").position;
		ingredient.ConcentratePiecesInOnePoint();

		// Falling correction runs for one second after the latest addition; a new addition within
		// that time resets the target to the newest ingredient.
		CancelInvoke("DisableFallingIn");
		Invoke("DisableFallingIn", 1f);
	}
	private void DisableFallingIn(){
		ingredientFallingIn = false;
	}
	
	public List<IngredientBase> GetIngredientInUse(){
		return ingredientInUse;
	}
	
	private void PutIngredientInDish(){

		DishBase dish = GetComponentInChildren<DishBase>();
		
		Transform ingredientPos = dish.transform.Find("ingredientPosition");
		
		foreach(IngredientBase ingredient in ingredientInUse){
			
			ingredient.ResetIngredientComponents();
			
			dish.AddIngredientToList(ingredient);
			if(ingredientPos != null){
				ingredient.transform.position = ingredientPos.position;
				ingredient.transform.parent = ingredientPos;
				// In the wok dish, ingredients are halved in scale, so 1 becomes 0.5. Without
				// ingredientPosition they are only added to the dish list.
				ingredient.transform.localScale /= 2.0f;

				//处理在盘子中的变化特征
				ingredient.PutIngredientInWokDish(dish);
			}
		}
		
	}
	public bool GetIfWokFinalSeceneStart(){
		return IsWokFinalSeceneStart;
	}
	public Camera GetCondimentCamera(){
		return GetComponentInChildren<Condiments>().GetComponentInChildren<Camera>();
	}
	private void MakeAllCondimentsInvisible(){
		// Whole condiment objects are destroyed, not just the component, so each one found holding
		// FallDownCondiment leaves the finished scene.
		List<FallDownCondiment> fallDownCondiments = UnityObjectHelper.FindObjectsByTypeAsList<FallDownCondiment>();

		foreach(FallDownCondiment fallDownCondiment in  fallDownCondiments){
			Destroy(fallDownCondiment.gameObject);
		}
	}
	private void ChangeStripesAlpha(){
		foreach(IngredientBase ingredient in ingredientInUse){
			// The current cooked level is recorded as the fade start before each restart, so the
			// fade resumes from where the last one stopped.
			ingredient.GetComponent<IngredientInWokControl>().RecordStripeAlpha();
			ingredient.GetComponent<IngredientInWokControl>().ChangeStripesAlpha(duration);
		}
	}
	private void StopChangeStripesAlpha(){
		foreach(IngredientBase ingredient in ingredientInUse){
			ingredient.GetComponent<IngredientInWokControl>().StopChangeStripesAlpha();
		}
	}
	
	private void DisableSimulateSpoon(){
		
		GetComponentInChildren<wokCustomDrag3d>().SetIsWokSceneStarted(false);
	}

	public override bool HasIngredientIn(){
		return hasIngredientIn;
	}

	//场景中的油爆生成器
	public void TurnOnWok(){
		isWokTurnedOn = true;
		turnOnTime = Time.time;

		CookingScene cookingScene = SceneStepManager.GetSceneByType(SceneType.CookingScene) as CookingScene;
		if(cookingScene != null){
			cookingScene.TurnOnSwitch(4);
		}
		GetComponentInChildren<WokOil>().PlayOilAnimation();
		transform.FindChild("wok/BigSmokeLoop").particleSystem.Play();
		GetComponentInChildren<oilControl>().PlayOilParticle(true);
		GetComponentInChildren<TurnOffOilControl>().PlayOilParticle(false);

		GetComponentInChildren<SoundsContainerInWok>().PlayAudio("FryingSoundContainer");

		GetComponentInChildren<WokOil>().StartChangeOilColor();
		foreach(IngredientBase ingredient in ingredientInUse){
			CreateBubble[] createBubbles = ingredient.GetComponentsInChildren<CreateBubble>();
			foreach(CreateBubble createBubble in createBubbles){
				// Bubble particles only start or stop when turnOnCreateBubble is set.
				if(turnOnCreateBubble){
					createBubble.StartBubbleParticle();
				}
			}
		}

		ChangeStripesAlpha();
	}
	public void TurnOffWok(){
		isWokTurnedOn = false;
		haveEverBeenTurnedOff = true;
		turnOffTime = Time.time;
		
		GetComponentInChildren<WokOil>().StopOilAnimation();
		transform.FindChild("wok/BigSmokeLoop").particleSystem.Stop();
		GetComponentInChildren<oilControl>().PlayOilParticle(false);
		GetComponentInChildren<TurnOffOilControl>().PlayOilParticle(true);

		GetComponentInChildren<SoundsContainerInWok>().StopAudio("FryingSoundContainer");

		GetComponentInChildren<WokOil>().StopChangeOilColor();
		foreach(IngredientBase ingredient in ingredientInUse){
			CreateBubble[] createBubbles = ingredient.GetComponentsInChildren<CreateBubble>();
			foreach(CreateBubble createBubble in createBubbles){
				if(turnOnCreateBubble){
					createBubble.StopBubbleParticle();
				}
			}
		}

		StopChangeStripesAlpha();
	}
	//场景中的调料容器
	private void InitializeCondiments(){
		CondimentsTable table = GetComponentInChildren<CondimentsTable>();
		// Wired once: the final scene starts again after Back.
		if(table.GetComponent<ItemSelected>() != null)
			return;
		// ItemSelected serves only as a marker here. Without it, each restart would add another
		// VinegarBehaviourInWok and multiply the level increase per pour.
		table.gameObject.AddComponent<ItemSelected>();

		ICondiment[] condiments = GetComponentsInChildren<ICondiment>();
		foreach(ICondiment condiment in condiments){
			// Only the powder named condimentVinegar and the bottle named condimentSoySauce get
			// the level behaviour and are passed to the oil's listener.
			if((condiment is PowderCondiment && condiment.name == "condimentVinegar") || (condiment is BottleCondiment && condiment.name == "condimentSoySauce")){
				VinegarBehaviourInWok vinegar = condiment.gameObject.AddComponent<VinegarBehaviourInWok>();
				vinegar.Initialize();
				GetComponentInChildren<WokOil>().ListenToCondiment(condiment);

			}
		}

	}
	private void StartMixtureAnimation(MixtureIngredient mixture){
		if(Time.time - turnOnTime < animationDuration){
			// Speed rises linearly from 0 to 2 over animationDuration; with 2 seconds, 0.5 s after
			// turning on gives 0.5/2*2 = 0.5.
			mixture.SetAnimationSpeed((Time.time - turnOnTime)/animationDuration*2);
		}
	}
	private void StopMixtureAnimation(MixtureIngredient mixture){
		if(Time.time - turnOffTime < animationDuration){
			// Speed falls from 2 toward 0 over the same span; 1.5 s after turning off with a 2 s
			// duration gives 2 - 1.5 = 0.5.
			mixture.SetAnimationSpeed(2 - (Time.time - turnOffTime)/animationDuration*2);
		}
	}
	
}
