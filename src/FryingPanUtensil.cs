/*
 * Runs a frying session for the ingredient in use. UtensilStart drops the ingredient in, enables
 * the pan and switch, and schedules the heat, the mixture speed control and the switch blinking.
 * UtensilDone turns the heat off, disables input, strips drag components from the ingredient and
 * restores the oil color. While the heat is on, Update blends the oil toward the ingredient color
 * and raises its cooked level. spentTime carries heated seconds across SwitchOff and SwithOn, so
 * the blend resumes over what remains of duration. Mixture ingredients get an animation speed that
 * ramps up with heat and down after switch-off.
 */
using UnityEngine;



public class FryingPanUtensil : Utensil
{

	/// <summary>
	/// Total heated seconds over which the oil reaches its final blend and the ingredient keeps
	/// cooking.
	/// </summary>
	public float duration;
	/// <summary>
	/// Base oil tint, set in Start and restored by UtensilStart and UtensilDone.
	/// </summary>
	public Color oilColor;
	public Color ingredientColor;
	public bool turnColliderOnTouch;
	
	/// <summary>
	/// Decides whether PutIngredientInThePan starts or stops the ingredient's bubble emitters.
	/// </summary>
	public bool turnOnCreateBubble;
	
	public StoveSwitch stoveSwitch;

	private GameObject bubbleParticle;

	private Transform piecesFallDownPosition;
	/// <summary>
	/// Time of the latest SwithOn; both the oil blend and the mixture ramp-up measure from it.
	/// </summary>
	private float startTime;
	private float stopTime;
	private bool isfree;
	private bool isSwitchTurnedOn;
	private float startStripeAlhpa;

	/// <summary>
	/// Heated seconds from earlier switch-ons in this session; reset by UtensilStart.
	/// </summary>
	private float spentTime;

	/// <summary>
	/// Oil color captured at SwithOn, from which ChangeOilColor blends.
	/// </summary>
	private Color oilCurrentColor;
	private float ingredientCurrentAlpha;
	private bool isFryingPanStarted;
	private float changeButtonStateStartTime;
	private bool buttonDoneDisplayed;

	private bool ingredientIsMixture;
	private bool mixtureAnimSpeedActivated;

	private AudioSource[] audioSources;

	private CookingScene cookingScene;

	/// <summary>
	/// True for one second after the ingredient is placed, while LateUpdate steers its fall.
	/// </summary>
	private bool ingredientFallingIn;
	/// <summary>
	/// Burst smoke plays only on the first switch-on of a session; UtensilDone resets this flag.
	/// </summary>
	private bool isFirstTimeSwitchOn = true;

	// Use this for initialization
	void Start ()
	{
		audioSources = GetComponentsInChildren<AudioSource> ();
		bubbleParticle = CookingSceneObjectHelper.GetInstance().GetBubbleModel();
		isfree = true;
		isSwitchTurnedOn = false;
		ingredientIsMixture = false;

		piecesFallDownPosition = transform.FindChild ("PiecesFallDownPosition").transform;
		transform.FindChild ("PanParent/pan/3Dpan/oil").renderer.material.SetColor ("_AddColor", oilColor);
		
		// The switch and pan colliders stay off until UtensilStart enables them.
		GetComponentInChildren<Switch> ().collider.enabled = false;
		isFryingPanStarted = false;
		GetComponentInChildren<PanControl> ().EnableColliders (false);
		cookingScene = SceneStepManager.GetSceneByType (SceneType.CookingScene) as CookingScene;
	}

	// Update is called once per frame
	void Update ()
	{
		if (isFryingPanStarted) {
			if (isSwitchTurnedOn) {
				ChangeOilColor ();
			}
			
			// This runs only after ActivateSpeedControl has fired, one second into the session,
			// and before UtensilDone.
			if (ingredientIsMixture && mixtureAnimSpeedActivated)
			{
				if (isSwitchTurnedOn)
				{
					StartMixtureAnimation(); 
				}
				else
				{
					StopMixtureAnimation();
				}
			}
		}
	}

	void LateUpdate() {
        if (ingredientFallingIn && ingredientInUse != null)
        {
            // Runs after every Update of this frame.
            ingredientInUse.ControlFallingDirection();
        }
    }
	
	/// <summary>
	/// ingredientInUse must already be set, because the oil setup and placement read it at once.
	/// </summary>
	public override void UtensilStart ()
	{
		isfree = false;
		isFryingPanStarted = true;
		buttonDoneDisplayed = false;
		ingredientIsMixture = false;
		GetComponentInChildren<PanControl> ().EnableColliders (true);

		SetOilColorAndStripes (ingredientInUse);
		PutIngredientInThePan (ingredientInUse);
		GetComponentInChildren<FryingPanCustomDrag3d> ().SetIsFryingPanStarted (true);
		EnableSwitch ();
		GetComponentInChildren<Switch> ().SetSwitchState (Switch.SwitchState.On);
		spentTime = 0.0f;
		changeButtonStateStartTime = Time.time;

		// Heat comes on one second later; SwitchOff cancels this call if it is still pending.
		// Blinking starts after five seconds unless SwitchOff cancels it first.
		Invoke ("SwithOn", 1);
		Invoke ("ActivateSpeedControl", 1);
		Invoke("StartButtonBlinking", 5);
	}
	
	void StartButtonBlinking()
	{
		stoveSwitch.StartSwitchBlinking();
	}
	
	void StopButtonBlinking()
    {
		stoveSwitch.StopSwitchBlinking();
    }
    
	void EnableSwitch ()
	{
		// An egg in the OmeletteJuice state passes false to TriggerSwitchCollider, and every other
		// ingredient passes true.
		if (ingredientInUse is Egg) {
			Egg egg = (Egg)ingredientInUse;
			if (egg.GetEggState () == EggState.OmeletteJuice) {
				GetComponentInChildren<Switch> ().TriggerSwitchCollider (false);
			}
			else {
				GetComponentInChildren<Switch> ().TriggerSwitchCollider (true);
			}
		}
		else {
			GetComponentInChildren<Switch> ().TriggerSwitchCollider (true);
		}
	}
	
	private void ActivateSpeedControl()
	{
		ActivateMixtureAnimSpeedControl();
	}

	public override Transform  GetCameraPoint ()
	{
		return transform.FindChild ("utensilCamera");
	}
	
	public void OnButtonTurnedOff()
	{
		// Shows the Done button once per session; UtensilStart resets the flag.
		if (!buttonDoneDisplayed)
        {
            UtensilScene sceneReference = SceneStepManager.GetSceneByType(SceneType.FryingPanScene) as UtensilScene;
            sceneReference.ShowUIDoneButton();
			buttonDoneDisplayed = true;
        }
	}

	public override void UtensilDone ()
	{
		// The heat goes off first so that spentTime, smoke, sound and blinking are all settled
		// before input is disabled.
		SwitchOff ();
		isFryingPanStarted = false;
		isFirstTimeSwitchOn = true;
		GetComponentInChildren<PanControl> ().EnableColliders (false);
		GetComponentInChildren<FryingPanCustomDrag3d> ().SetIsFryingPanStarted (false);
		GetComponentInChildren<FryingPanCustomDrag3d> ().StopDragging ();
		GetComponentInChildren<Switch> ().collider.enabled = false;
		DragIngredientOutThePan (ingredientInUse);
		transform.FindChild ("PanParent/pan/3Dpan/oil").renderer.material.SetColor ("_AddColor", oilColor);
		DeactivateMixtureAnimSpeedControl();
	}

	public override bool IsFree ()
	{
		return isfree;
	}

	public override void SetIsFreeTo (bool b)
	{
		isfree = b;
	}

	public override void ActivateCollider()
	{
		collider.enabled = true;
	}

	public override void DesactivateCollider()
	{
		collider.enabled = false;
	}

	public override Vector3 GetIngredientLabelPosition ()
	{
		return transform.FindChild ("IngredientLabelPosition").position;
	}

	public void SetOilColorAndStripes (IngredientBase anIngredient)
	{

		transform.FindChild ("PanParent/pan/3Dpan/oil").renderer.material.SetColor ("_AddColor", oilColor);
		startStripeAlhpa = ingredientInUse.GetCookedLevel ();

	}

	void ChangeOilColor ()
	{
		
		
		// Linear blend over the remaining time. Example: with duration 10 and spentTime 4, three
		// seconds after switch-on the fraction is 3 / 6 = 0.5, so alpha is halfway from its
		// captured value to 0.7. Once the remaining time has passed, neither color nor cooking
		// changes.
		if (Time.time - startTime < duration - spentTime) {
				
			Color newColor;
			newColor.a = oilCurrentColor.a + (0.7f - oilCurrentColor.a) * (Time.time - startTime) / (duration - spentTime);
			
			newColor.r = oilCurrentColor.r + (ingredientInUse.color.r - oilCurrentColor.r) * (Time.time - startTime) / (duration - spentTime);
			
			newColor.g = oilCurrentColor.g + (ingredientInUse.color.g - oilCurrentColor.g) * (Time.time - startTime) / (duration - spentTime);
			
			newColor.b = oilCurrentColor.b + (ingredientInUse.color.b - oilCurrentColor.b) * (Time.time - startTime) / (duration - spentTime);
				
			// Adds 0.1 cooked level per heated second, so a whole session adds about duration /
			// 10.
			float cookTime = Time.deltaTime / 10;
			transform.FindChild ("PanParent/pan/3Dpan/oil").renderer.material.SetColor ("_AddColor", newColor);
			ingredientInUse.SetCookedLevel (ingredientInUse.GetCookedLevel () + cookTime);
		}
		

	}

	public void PutIngredientInThePan (IngredientBase ingredient)
	{
        ingredientFallingIn = true;
        // The pieces are gathered to one point, and gathered again after the ingredient has been
        // fitted and prepared for frying.
        ingredient.ConcentratePiecesInOnePoint();
		ingredient.transform.position = transform.FindChild ("ingredientPosition").position;
		GetComponentInChildren<FryingPanSoundControler> ().PlaySoundByName ("PutItemIn");
		
		ingredient.AdaptIngredientBasedOnFilter (GetComponentInChildren<FitInSpace> ());
		ingredient.PrepareFriedIngredient ();
        ingredient.ConcentratePiecesInOnePoint();

		CreateBubble[] bubbles = ingredient.GetComponentsInChildren<CreateBubble>();
		foreach (CreateBubble bubble in bubbles)
		{
			if(turnOnCreateBubble)
			{
				// StartBubbleParticle has an effect only on pieces whose emitter GenerateBubbles
				// has already created.
				bubble.StartBubbleParticle();
			}
			else
			{
				bubble.StopBubbleParticle();
			}			
		}
		
        Invoke("DisableFallingIn", 1f);
	}

    void DisableFallingIn() {
        ingredientFallingIn = false;
    }

	public void DragIngredientOutThePan (IngredientBase ingredient)
	{
		Component[] pDrag3Ds = ingredient.GetComponentsInChildren<Component>();
		foreach (Component pDrag3d in pDrag3Ds) {
			// DestroyImmediate removes these drag components before ResetIngredientComponents runs
			// in the same call.
			if (pDrag3d is PhysicDrag3d) {
				DestroyImmediate (pDrag3d);
			}
		}
		
		ingredient.ResetIngredientComponents();
	}

	public void SwithOn ()
	{
		startTime = Time.time;

		cookingScene.TurnOnSwitch (1);
		// The blend continues from whatever tint the oil has now, not from oilColor.
		oilCurrentColor = transform.FindChild ("PanParent/pan/3Dpan/oil").renderer.material.GetColor ("_AddColor");
		ingredientCurrentAlpha = ingredientInUse.GetCookedLevel ();
		isSwitchTurnedOn = true;
		if(isFirstTimeSwitchOn)
		{
			transform.GetComponentInChildren<SmokeControl> ().PlayBurstSmoke ();
			isFirstTimeSwitchOn = false;
		}
		transform.GetComponentInChildren<SmokeControl> ().PlayLoopSmoke ();
		transform.GetComponentInChildren <oilAnimation> ().Play (true);
		TurnOnOilBubble (true);
		GetComponentInChildren<FryingPanSoundControler> ().PlaySoundByName ("Frying");
		if (ingredientInUse.GetComponent<MixtureIngredient> () != null) {
			ingredientIsMixture = true;
		}
		
	}

	public void SwitchOff ()
	{
		// Time already cooked is stored so the next SwithOn blends only over what remains of
		// duration; a switch-on still pending is dropped.
		CancelInvoke("SwithOn");
		if (isSwitchTurnedOn)
			spentTime += Time.time - startTime;
		isSwitchTurnedOn = false;
		cookingScene.TurnOffSwitch (1);
		GetComponentInChildren<SmokeControl> ().StopSmoke ();
		transform.GetComponentInChildren <oilAnimation> ().Play (false);
		TurnOnOilBubble (false);
		GetComponentInChildren<FryingPanSoundControler> ().StopSoundByName ("Frying");
		// Marks the start of the mixture animation's ramp-down.
		if (ingredientInUse.GetComponent<MixtureIngredient> () != null) {
			ingredientIsMixture = true;
			stopTime = Time.time;
		}
		CancelInvoke("StartButtonBlinking");
		StopButtonBlinking();
	}
	
	private void CreateBubble(float bubbleRate, Transform piece)
	{
		if (Time.time > bubbleRate)
        {
			bubbleRate = Time.time + bubbleRate;
			GameObject nbub = (GameObject)Instantiate(bubbleParticle, piece.localPosition, bubbleParticle.transform.rotation);
			nbub.transform.parent = piece;
			Debug.Log("x:"+piece.renderer.bounds.extents.x+"z:"+piece.renderer.bounds.extents.z);
			Vector3 rotate = new Vector3(piece.renderer.bounds.extents.x * 20, piece.renderer.bounds.extents.y * 20, piece.renderer.bounds.extents.z);
			nbub.transform.localScale = rotate;
			nbub.particleSystem.Play();
			Destroy(nbub, 1);
		}
	}

	public void TurnOnOilBubble (bool  on)
	{
		ParticleSystem[] particles = transform.GetComponentsInChildren<ParticleSystem> ();
		foreach (ParticleSystem particle in particles) {
			// Only active children named OilParticleSystem are toggled; any other particle system
			// is left alone.
			if (particle.name == "OilParticleSystem" && particle.gameObject.activeSelf) {
				if (on) {
					particle.Play ();
				} else {
					particle.Stop ();
				}
			}
		}
	}


	public override void PlayUtensilAnimation ()
	{
		PlaySound ("shake");
		transform.FindChild ("PanParent/pan").animation.Play ();

	}
	
	public override void StopUtensilAnimation()
	{
		
	}

	public bool getIsFryingPanStarted ()
	{
		return isFryingPanStarted;
	}
	
	void StartMixtureAnimation()
	{
		// Speed rises from 0 to 2 over duration after switch-on. For example, 5 seconds into a
		// duration of 10 gives 1. After that, the last value set stays.
		if (Time.time - startTime < duration) {
			float spentTime = Time.time - startTime;
			ingredientInUse.GetComponent<MixtureIngredient>().SetAnimationSpeed(spentTime/duration*2);
		}
	}
	
	void StopMixtureAnimation()
	{
		// Speed falls from 2 to 0 over duration after switch-off. For example, 2.5 seconds into a
		// duration of 10 gives 1.5.
		if (Time.time - stopTime < duration) {
			float spentTime = Time.time - stopTime;
			ingredientInUse.GetComponent<MixtureIngredient>().SetAnimationSpeed(2-spentTime/duration*2);
		}
	}
	
	void DeactivateMixtureAnimSpeedControl()
	{
		mixtureAnimSpeedActivated = false;
	}
	
	void ActivateMixtureAnimSpeedControl()
	{
		mixtureAnimSpeedActivated = true;
	}
	
	public IngredientBase GetIngredientInUse()
    {
        return ingredientInUse;
    }

	public void PlaySound (string name)
	{
		// Plays every source gathered in Start whose GameObject name matches.
		foreach (AudioSource audioSource in audioSources) {
			if (audioSource.name == name) {
				audioSource.Play ();
			}
		}
	}
}
