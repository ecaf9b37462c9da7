/*
 * Runs the oven step of cooking through Oven events. UtensilStart opens the door, whose tween
 * chain opens the drawer; OnDrawerOpen places the ingredient, allows a drawer touch after 1.5
 * seconds and shakes the drawer after 2. Touching closes the drawer and door, then the switch
 * blinks. Each switch touch flips ovenIsStarted and starts or stops baking, which raises the
 * ingredient's cooked level. At bake finish the door reopens, and the second drawer opening, with
 * ingredientInOven set, plays sparks before ending the scene.
 */
using UnityEngine;

public class OvenUtensil : Utensil
{
	private Camera ovenCamera;	
	private bool ovenUtensilRunning;
	/// <summary>
	/// Reported by IsFree and changed only through SetIsFreeTo.
	/// </summary>
	private bool free = true;

	private bool ovenIsStarted;
	
	private bool ingredientInOven;

	private Oven oven;
	private bool drawerAnimationActivated = true;
	
	private float bakedBlendInitialState;

	private bool utensilAnimationDoorOpen;

	private bool doneButtonDisplayed;

	private AudioSource[] audioSources;

	private CookingScene cookingScene;
	
	void Start () 
	{
		ovenCamera = transform.Find("ovenCamera").camera;
		oven = GetComponentInChildren<Oven>();
		AddOvenEventListener();
		// Drawer touches stay off until an ingredient is on the drawer.
		oven.VoidDrawerClose();
		audioSources = this.GetComponentsInChildren<AudioSource>();

		cookingScene = SceneStepManager.GetSceneByType(SceneType.CookingScene) as CookingScene;
	}

	public override void UtensilStart()
	{
		Camera.main.nearClipPlane = 0.1f;
		StopInKitchenAnimation();
		drawerAnimationActivated = true;
		ovenUtensilRunning = true;
		// Baking adds to this level, so an ingredient cooked earlier continues from where it was.
		bakedBlendInitialState = ingredientInUse.GetCookedLevel();
		InitializeOven();
		doneButtonDisplayed = false;
	}

	private void AddOvenEventListener()
	{
		oven.OnDrawerOpen += OnDrawerOpen;
		oven.OnDrawerTouched += OnDrawerTouched;
		oven.OnBakeFinish += OnBakeFinish;
		oven.OnDoorClose += OnDoorClose;
		oven.OnSwitchOff += OnSwitchOff;
		oven.OnSwitchOn += OnSwitchOn;
		oven.OnSwitchTouched += OnSwitchTouched;
		oven.OnBaking += Baking;

	}

	private void StopInKitchenAnimation()
	{
		this.animation.Stop();
		utensilAnimationDoorOpen = false;
	}

	private void InitializeOven()
	{
		oven.DisableButton();
		oven.VoidDrawerClose();
		oven.Initialization();
		oven.OpenDoor();
	}
	
	private void OnDrawerOpen()
	{
		if (ovenUtensilRunning)
		{
			if(!ingredientInOven)
			{
				// Fence colliders go up while the ingredient settles on the drawer; a drawer touch
				// takes them down.
				GetComponentInChildren<OvenFenceCollider>().ActivateColliders();
				PrepareIngredient();
				PlaceIngredientOnDrawer();

				Invoke("SetIngredientAndAllowCloseDrawer", 1.5f);
				Invoke ("PlayDrawerShakeAnimation", 2.0f);
				ingredientInOven = true;
			}
			else
			{
				PlayEndStars();
			}
		}
		else
		{
			// Outside a running session, an opened drawer is closed right away.
			oven.CloseDrawer();
		}
	}

	private void PlayEndStars()
	{
		AreaSparks areaSparks = GetComponentInChildren<AreaSparks>();
		// Removing the handler first keeps repeated runs from subscribing it twice.
		areaSparks.OnStopSparks -= this.OnStopSparks;
		areaSparks.OnStopSparks += OnStopSparks;
		areaSparks.ActivateCamera();
		areaSparks.StartSparks();
	}

	private void OnStopSparks(AreaSparks stars)
	{
		Invoke ("AskCookingSceneToTerminateScene", 0.5f); 
	}

	private void AskCookingSceneToTerminateScene()
	{
		UtensilScene scene = SceneStepManager.GetSceneByType (SceneType.OvenScene) as UtensilScene;
		scene.UtensilSceneDone ();

		oven.CloseDrawer();
	}

	private void PrepareIngredient()
	{
		ingredientInUse.PrepareBakeIngredient();
		ingredientInUse.AdaptIngredientBasedOnFilter(GetComponentInChildren<FitInSpace>());
	}

	private void PlaceIngredientOnDrawer()
	{
		oven.PutStuffOnDrawer(ingredientInUse.gameObject);
		Vector3 position = oven.GetStuffOnDrawerPosition();
		ingredientInUse.transform.position = position + Vector3.up *0.5f;
		ingredientInUse.ConcentratePiecesInOnePoint();
	}

	private void SetIngredientAndAllowCloseDrawer ()
	{
		DesactivateIngredientPhysic ();
		oven.AllowDrawerClose();
	}
	
	private void PlayDrawerShakeAnimation()
	{
		// A drawer touch before this fires clears the flag, so the shake is skipped.
		if (drawerAnimationActivated)
		{
			oven.DrawerShakeAnimation ();
			drawerAnimationActivated = false;
		}
	}
	
	private void OnDrawerTouched()
	{
		oven.CloseDrawer();
		oven.VoidDrawerClose();
		GetComponentInChildren<OvenFenceCollider>().DesactivateColliders();
		
		oven.StopDrawerAnimation();
		drawerAnimationActivated = false;
	}
	
	private void OnDoorClose()
	{
		if(ovenUtensilRunning)
		{
			oven.EnableButton();
			oven.StartButtonBlinking();
		}
	}
	
	private void OnSwitchTouched()
	{
		// Flipped before TurnSwitch, which reads Oven's own started flag to choose on or off.
		// Baking uses this flag to decide whether the food cooks.
		ovenIsStarted = !ovenIsStarted;
		oven.StopButtonBlinking();
		oven.TurnSwitch();
	}

	private void OnSwitchOn()
	{
		oven.StartBaking();

		GetComponentInChildren<OvenSmokeController>().Play();
	}

	private void OnSwitchOff()
	{
		oven.StopBaking();
		
		GetComponentInChildren<OvenSmokeController>().Stop();

		// The done button appears only once per UtensilStart.
		if (!doneButtonDisplayed)
		{
			UtensilScene scene = SceneStepManager.GetSceneByType (SceneType.OvenScene) as UtensilScene;
			scene.ShowUIDoneButton();
			doneButtonDisplayed = true;
		}
	}
		
	private void OnBakeFinish()
	{
		// StopBaking keeps OnBakeFinish from repeating, and OpenDoor leads to the drawer opening
		// that ends the step.
		ovenIsStarted = false;

		GetComponentInChildren<OvenSmokeController>().Stop();

		oven.DisableButton();
		oven.StopBaking();
		oven.OpenDoor();
	}
	
	private void DesactivateIngredientPhysic()
	{
		ingredientInUse.ResetIngredientComponents();
	}

	private void Baking(float bakingDegree)
	{
		if(ovenIsStarted)
			BakeIngredient(bakingDegree);
	}

	private void BakeIngredient(float cookedDegree)
	{
		// Example: an initial level of 0.3 and a degree of 0.5 give 0.8; a degree of 0.9 would
		// give 1.2, clamped to 1.
		float ingredientBlendedBaked = Mathf.Clamp(bakedBlendInitialState + cookedDegree, 0, 1);
		ingredientInUse.SetCookedLevel(ingredientBlendedBaked);
	}

	public override Transform GetCameraPoint()
	{
		return ovenCamera.transform;
	}
	
	public override void UtensilDone()
	{	
		ingredientInUse.ResetIngredientComponents ();
		ovenUtensilRunning = false;
		oven.StopBaking();
		oven.ResetLcd();

		// Closing the drawer also closes the door through Oven's callbacks.
		if(oven.DoorIsOpen())
			oven.CloseDrawer();
		
		oven.ovenSwitchCollider.collider.enabled = true;
		
		ingredientInOven = false;
		
		oven.StopDrawerAnimation();
		drawerAnimationActivated = false;
		oven.DisableButton();
	}
	
	public override bool IsFree()
	{
		return free;
	}
	
	public override void SetIsFreeTo(bool b)
	{
		free = b;
	}

	public override void ActivateCollider()
	{
		this.collider.enabled = true;
	}

	public override void DesactivateCollider ()
	{
		this.collider.enabled = false;
	}

	public override Vector3 GetIngredientLabelPosition()
	{
		return transform.Find("ingredientLabelPosition").position;
	}

	public override void PlayUtensilAnimation()
	{
		PlaySound ("ovenopenabit");
		oven.StopDoorITween();
		this.animation.Play ("ovenanimationopen");
		utensilAnimationDoorOpen = true;
	}

	public override void StopUtensilAnimation()
	{
		if (utensilAnimationDoorOpen)
		{
			PlaySound ("ovencloseabit");
			oven.StopDoorITween();
			this.animation.Play ("ovenanimationclose");
			utensilAnimationDoorOpen = false;
		}
	}

	public override void PlayHintAnimation()
	{
		oven.StopDoorITween();
		this.animation.Play("ovenanimationopen");
		// Closes again after the clip length; StopUtensilAnimation acts only while
		// utensilAnimationDoorOpen is set.
		Invoke ("StopUtensilAnimation", animation["ovenanimationopen"].clip.length);
		utensilAnimationDoorOpen = true;
	}

	public void PlaySound (string name)
	{
		// Plays every AudioSource whose GameObject has that name; the sources were gathered once
		// in Start.
		foreach (AudioSource audio in audioSources)
		{
			if (audio.name == name)
				audio.Play();
		}
	}
}
