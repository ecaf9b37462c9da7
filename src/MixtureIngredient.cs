/*
 * The ingredient object for a mixture, which shows one state model child at a time. A state change
 * either comes from a utensil or final scene through MixtureStateMachine or is set directly.
 * MixtureModelSwitcher then activates the matching child, which becomes mixtureStateModel, and the
 * cooked level is applied again. Most utensil and final-scene steps are handed to the static
 * MixtureBehaviorInUtensil and MixtureBehaviorInFinalUtensil helpers. ResetIngredientComponents
 * strips this object, its drag setup, the active model and the child colliders back to a base
 * state.
 */
using UnityEngine;

public class MixtureIngredient : IngredientBase {
	/// <summary>
	/// The active state model, set by InitializeStateModel or a state switch;
	/// ConcentratePiecesInOnePoint and ResetIngredientComponents call into it directly.
	/// </summary>
	public IMixtureStateModel mixtureStateModel;
	public MixtureState mixtureState = MixtureState.MixtureBall;
	public Texture2D RawTexture;
	public Texture2D CookedTexture;
	
	// Use this for initialization
	void Start () {
		SetIsMixed(true);
		SetAllowGratted(false);
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	public void InitializeStateModel()
	{
		// Takes the "mixtureBall" child as the model but, unlike a state switch, does not change
		// which children are active.
		mixtureStateModel = transform.FindChild("mixtureBall").GetComponent<IMixtureStateModel>();		
	}
	
	public MixtureState GetMixtureState()
	{
		return mixtureState;
	}

	public void SwitchMixtureStateBasedOnEnter (Utensil utensil)
	{
		mixtureState = MixtureStateMachine.GetNewMixtureStateEnteringUtensil (utensil, mixtureState);
		mixtureStateModel = MixtureModelSwitcher.SwitchMixtureModel(this, mixtureState);
		// Reads the level and passes it back through SetCookedLevel once the new model is active,
		// so that model is given the current level.
		SetCookedLevel(GetCookedLevel());
	}
	
	public void SwitchMixtureStateBasedOnEnter (FinalUtensil finalScene)
	{
		mixtureState = MixtureStateMachine.GetNewMixtureStateEnteringFinalScene (finalScene, mixtureState);
		mixtureStateModel = MixtureModelSwitcher.SwitchMixtureModel(this, mixtureState);
		SetCookedLevel(GetCookedLevel());
	}
	
	public void SwitchMixtureState (MixtureState aState)
	{
		mixtureState = aState;
		mixtureStateModel = MixtureModelSwitcher.SwitchMixtureModel(this, aState);
		SetCookedLevel(GetCookedLevel());
	}

	public void SetTexture (Texture2D rawTexture, Texture2D cookedTexture)
	{
		RawTexture = rawTexture;
		CookedTexture = cookedTexture;
		// Inactive children are included, so every state model gets both textures, not only the
		// active one.
		IMixtureStateModel[] mixtureStates = GetComponentsInChildren <IMixtureStateModel>(true);
		
		foreach(IMixtureStateModel mixtureState in mixtureStates)
		{
			mixtureState.SetTexture(rawTexture, cookedTexture);
		}
	}
	
	public override void ConcentratePiecesInOnePoint ()
	{
		mixtureStateModel.ConcentratePiecesInOnePoint();
	}
	
	/// <summary>
	/// Own components go first, then drag and input are reset, then the active model strips its
	/// children. ResetCollider runs last, so each active child collider ends enabled and set as a
	/// trigger whatever the model left.
	/// </summary>
	public override void ResetIngredientComponents ()
	{
		//reset own	components (MixtureIngredient)
		ResetOwnComponents();
		
		//reset Drag
		ResetDrag3d();
		//reset Mixture State Components
		mixtureStateModel.ResetIngredientComponents();
		//reset colliders 
		ResetCollider();
	}
	
	private void ResetOwnComponents ()
	{		
		// Only this object's own components, not its children's. Anything but a transform,
		// collider, mesh filter or renderer, Drag3d, UnityInputDetectorBehaviour or IngredientBase
		// is destroyed at once.
		Component[] components = this.transform.GetComponents<Component>();
		foreach(Component component in components)
		{
			bool componentIsTransform = component is Transform;
			bool oldRendererComponent = (component is MeshFilter || component is MeshRenderer);
			bool componentIsCollider = component is Collider;
			bool componentIsDrag = component is Drag3d;
			bool componentInputDetector = component is UnityInputDetectorBehaviour;
			bool componentIsIngredient = component is IngredientBase;
								
			if (componentIsCollider)
			{
				continue;
			}
			
			if (oldRendererComponent)
			{
				continue;
			}
			
			if (componentIsTransform)
			{
				continue;
			}
			
			if (componentIsDrag)
			{
				continue;
			}

			if (componentInputDetector)
			{
				continue;
			}
				
			if (componentIsIngredient)
			{
				continue;
			}
			
			GameObject.DestroyImmediate(component);
		}
	}
	
	private void ResetDrag3d()
	{
		// Drag3d and UnityInputDetectorBehaviour are expected on this object; ResetOwnComponents
		// keeps both, so they still exist when this runs.
		this.GetComponent<Drag3d>().enabled = false;
		this.GetComponent<Drag3d>().overrideCamera = null;
		this.GetComponent<Drag3d>().SetPutObjectOnPlane(false);
		
		this.GetComponent<UnityInputDetectorBehaviour>().enabled = true;
	}	
	
	private void ResetCollider()
	{
		// No inactive flag is passed, so colliders under deactivated state models are left as they
		// are.
		Collider[] colliders = this.transform.GetComponentsInChildren<Collider>();
		foreach(Collider collider in colliders)
		{
			collider.enabled = true;
			collider.isTrigger = true;
		}
	}
	
	public void SetAnimationSpeed(  float speed)
	{
		// Sets only the first Animation found on this object or its active children, and does
		// nothing when there is none.
		Animation animation = this.GetComponentInChildren<Animation>();
		if( animation!= null)
		{
			AnimationHelper.SetPlaySpeed(animation, speed);
		}
	}
	
	/// <summary>
	/// From here on, utensil steps are forwarded to MixtureBehaviorInUtensil with this mixture as
	/// the first argument.
	/// </summary>
	public override void PrepareMixIngredient ()
	{
		MixtureBehaviorInUtensil.PrepareMixIngredient(this);
	}
	
	public override void StopPhysicForMixIngredient ()
	{
		MixtureBehaviorInUtensil.StopPhysicForMixIngredient(this);
	}
	
	public override void PrepareIngredientForTheBoard ()
	{
		MixtureBehaviorInUtensil.PrepareIngredientForTheBoard(this);
	}
	
	public override void PrepareSliceableIngredient ()
	{
		MixtureBehaviorInUtensil.PrepareSliceableIngredient(this);
	}
	
	public override void PrepareFriedIngredient ()
	{
		MixtureBehaviorInUtensil.PrepareFriedIngredient(this);
	}
	
	public override void PrepareIngredientInPlate (FitInSpace fitInSpace)
	{
		MixtureBehaviorInUtensil.PrepareIngredientInPlate(this, fitInSpace);
	}

	public override void SetParentPositionOnly (Vector3 newPosition)
	{
		MixtureBehaviorInUtensil.SetParentPositionOnly(this, newPosition);
	}

	public override void PrepareBoiledIngredient ()
	{
		MixtureBehaviorInUtensil.PrepareBoiledIngredient(this);
	}
	
	public override void ResetIngredientPhysicInPot ()
	{
		MixtureBehaviorInUtensil.ResetIngredientPhysicInPot(this);
	}
	
	public override void ActivateBoilingPhysic ()
	{
		MixtureBehaviorInUtensil.ActivateBoilingPhysic(this);
	}
	
	public override void DectivateBoilingPhysic ()
	{
		MixtureBehaviorInUtensil.DectivateBoilingPhysic(this);
	}
	
	public override void UpdateBoilingMove(float boilingMagnitude)
	{
		MixtureBehaviorInUtensil.UpdateBoilingMove(this, boilingMagnitude);
	}
	
	public override void LimitBoilingMoves(float limitY)
	{
		MixtureBehaviorInUtensil.LimitBoilingMoves(this, limitY);
	}
	
	public override void PrepareBakeIngredient ()
	{
		MixtureBehaviorInUtensil.PrepareBakeIngredient(this);
	}
	
	/// <summary>
	/// Final-scene steps are forwarded to MixtureBehaviorInFinalUtensil in the same way.
	/// </summary>
	public override void PutIngredientInTheWok ()
	{
		MixtureBehaviorInFinalUtensil.PutIngredientInTheWok(this);
	}
	
	public override void PutIngredientInWokDish (DishBase wokDish) 
	{
		MixtureBehaviorInFinalUtensil.PutIngredientInWokDish(this, wokDish);
	}
	
	public override void WokSimulateCook ()
	{
		MixtureBehaviorInFinalUtensil.WokSimulateCook(this);
	}
	
	public override void PrepareSoupBoiledIngredient ()
	{
		MixtureBehaviorInFinalUtensil.PrepareSoupBoiledIngredient(this);
	}
}
