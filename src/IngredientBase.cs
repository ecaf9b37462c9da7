/*
 * Models one draggable kitchen ingredient as a Unity component. It tracks processing state: cut,
 * grated and mixed flags, slice count, and cooked and vinegar levels. It pushes cooked, vinegar
 * and alpha values into its renderers' shader floats and swaps child model objects found by name.
 * Drag3d callbacks wired in Awake are re-raised as ingredient events that carry the ingredient.
 * Utensil physics and placement go to StandardBehaviorInUtensil and StandardBehaviorInFinalUtensil
 * through virtual methods that subclasses may override. Fades and the highlight pulse are iTween
 * tweens stopped by name, and blinking is a self-repeating Invoke.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class IngredientBase : MonoBehaviour {

	/// <summary>
	/// Returned as-is by GetIngredientName; IngredientLabel lowercases its enum name to build
	/// sprite names.
	/// </summary>
	public IngredientType ingredientType;

	public int maximumSliceNumber = 0;
	public Vector3 sizeInFridge = new Vector3(1, 1, 1);
	public Vector3 sizeInContainer = new Vector3(1, 1, 1);
	public Vector3 sizeOnTable = new Vector3(1, 1, 1);
	public Vector3 sizeInFilter = Vector3.one;
	public Color color;
	public float colorStrenght = 0f;

    public Material crunchMaterial;

	public MixtureType mixtureType;

	/// <summary>
	/// The Drag3d on this same object, cached in Awake; it stays null when there is none, and then
	/// no drag events are forwarded.
	/// </summary>
	protected Drag3d drag3d;

	/// <summary>
	/// Grating permission; SwitchToMixedModel clears it, and AllowToUseUtensil reads it for the
	/// cutting board.
	/// </summary>
	private bool allowGratted = true;
	private bool allowCut = true;

	/// <summary>
	/// Latched: once true, SetIsGratted can no longer change it.
	/// </summary>
	private bool isGratted = false;
	private bool isCut = false;
	private bool isMixed = false;

	private bool isInFinalScene = false; 
	/// <summary>
	/// Kept in 0..1 by SetCookedLevel; assigning this public field directly skips the renderers'
	/// _Blend update.
	/// </summary>
	public float cookedLevel = 0;
	protected float vinegarLevel = 0;
	/// <summary>
	/// Created on first use by GetAllRendererInChildren and refilled from the hierarchy on every
	/// fade, show, hide and alpha step.
	/// </summary>
	private List<Renderer> ingredientRenderers;

	/// <summary>
	/// The three drag events are re-raised from Drag3d callbacks; OnIngredientGrowing fires at the
	/// start of every grow phase of the highlight pulse.
	/// </summary>
	public delegate void IngredientHandler(IngredientBase ingredient);
	public event IngredientHandler OnIngredientDragStart;
	public event IngredientHandler OnIngredientDrag;
	public event IngredientHandler OnIngredientRelease;
	public event IngredientHandler OnIngredientGrowing;
	
	/// <summary>
	/// Subscribes only to a Drag3d on the same object; no handler is removed anywhere in this
	/// class, so the subscription lasts as long as both components.
	/// </summary>
	void Awake() {
		drag3d = GetComponent<Drag3d>();
		if(drag3d!=null) {
			drag3d.OnDrag += OnDrag;
			drag3d.OnDragStart += OnDragStart;
			drag3d.OnDragEnd += OnDragEnd;
		}
	}

	public void SetIsInFinalScene(bool b) {
		isInFinalScene = b;
	}
	
	public bool IsInFinalScene() {
		return isInFinalScene;
	}

	private PlateOnTable plateOnTable;
	public void SetPlateOnTable(PlateOnTable aPlateOnTable) {
		plateOnTable = aPlateOnTable;
	}
	public PlateOnTable GetPlateOnTable() {
		return plateOnTable;
	}


	//------------------

	private bool visible = true;
	
	public void SetAllowGratted(bool b) {
		allowGratted = b;
	}
	
	public bool IsAllowGratted() {
		return allowGratted;
	}
	
	public void SetAllowCut(bool b) {
		allowCut = b;
	}
	
	public bool IsAllowCut() {
		return allowCut;
	}

	/// <summary>
	/// A true value is kept for good: SetIsGratted(true) followed by SetIsGratted(false) leaves
	/// IsGratted() true, unlike SetIsCut and SetIsMixed.
	/// </summary>
	public void SetIsGratted(bool b) {
		if(isGratted) return;
		isGratted = b;
	}
	
	public void SetIsCut(bool b) {
		isCut = b;
	}
	
	public void SetIsMixed(bool b) {
		isMixed = b;
	}
	
	public bool IsGratted() {
		return isGratted;
	}
	
	public bool IsCut() {
		return isCut;
	}
	
	public bool IsMixed() {
		return isMixed;
	}
	
	/// <summary>
	/// True when any of the three flags is set; slice count, cooked level and vinegar level play no
	/// part.
	/// </summary>
	public virtual bool IsProcessed() {
		return IsCut() || IsMixed() || IsGratted();
	}

	public void SetIngredientType(IngredientType anIngredientType) {
		ingredientType = anIngredientType;
	}

	public IngredientType GetIngredientName() {
		return ingredientType;
	}

	public virtual Color GetIngredientColor() {
		return color;
	}

	/// <summary>
	/// Starts as a 0.1-unit cube at the pivot and grows to enclose every child renderer's world
	/// bounds, so the result always contains the pivot; with no renderers it is just that small
	/// cube.
	/// </summary>
	public Bounds IngredientWorldBoundingBox() {
		Bounds bb = new Bounds(this.transform.position, new Vector3(0.1f, 0.1f, 0.1f));
		Renderer[] renderers = GetComponentsInChildren<Renderer>();

		foreach (Renderer r in renderers) {
			Vector3 max = r.bounds.max;
			Vector3 min = r.bounds.min;
			bb.Encapsulate(max);
			bb.Encapsulate(min);
		}

		return bb;
	}
	
	/// <summary>
	/// Multiplies rather than assigns the scale, so calls compound, e.g. a factor of 0.5 applied
	/// twice leaves a quarter of the starting scale.
	/// </summary>
	public virtual void AdaptIngredientBasedOnFilter(FitInSpace fitInSpace) {
		transform.localScale *= fitInSpace.GetIngredientScaleFactor(this);
	}

	private int sliceNumber;
	public int GetNumberOfSlice() {
		return sliceNumber;
	}
	public void SetNumberOfSlice(int n) {
		sliceNumber = n;
	}

	/// <summary>
	/// On a cutting board the ingredient is usable while cutting is allowed, or while grating is
	/// allowed and not yet done; e.g. allowCut false, allowGratted true and already grated gives
	/// false. Any other utensil is accepted here.
	/// </summary>
	public virtual bool AllowToUseUtensil(Utensil utensil) {
		if(utensil is CuttingBoardUtensil) {
			return IsAllowCut() || (IsAllowGratted() && !IsGratted());
		}
		else {
		     return true;
		
		}
	}
	public virtual bool AllowToUseFinalScene(FinalUtensil finalScene) {
			return true;
		
	}

	/// <summary>
	/// Order matters: DestroyTemporaryComponents keeps the root's Drag3d and
	/// UnityInputDetectorBehaviour, which ResetDrag3d then reconfigures, and keeps the colliders,
	/// which ResetCollider re-enables.
	/// </summary>
	public virtual void ResetIngredientComponents() {
		DestroyTemporaryComponents();
		ResetDrag3d();
		ResetCollider();
	}

	/// <summary>
	/// Strips the ingredient back to its model. Anywhere in the hierarchy it keeps transforms,
	/// colliders, MeshFilter, MeshRenderer, GratterPoint and IngredientInThePlate; on the root it
	/// also keeps Drag3d, UnityInputDetectorBehaviour and IngredientBase, subclasses included.
	/// Everything else, rigidbodies or child scripts for instance, is destroyed immediately.
	/// </summary>
	private void DestroyTemporaryComponents () {
		List<UnityInputDetectorBehaviour> inputDetectorsToDestroy = new List<UnityInputDetectorBehaviour> ();
		// The array is a snapshot, so destroying components inside the loop does not disturb
		// iteration; components on inactive children are not included.
		Component[] components = transform.GetComponentsInChildren<Component>();
		foreach(Component component in components) {
			bool isTransform = component is Transform;
			bool isAModel = component is MeshFilter || component is MeshRenderer;
			bool isCollider = component is Collider;
			bool isDirectlyRelatedToIngredient = component.gameObject == this.gameObject;
			bool isDrag3d = component is Drag3d;
			bool isUnityInputDetectorBehaviour = component is UnityInputDetectorBehaviour;
			bool isIngredient = component is IngredientBase;
			bool isGrater = component is GratterPoint;
			bool isIngredientInThePlate = component is IngredientInThePlate;

            if (isCollider) {
				continue;
			} else if (isAModel) {
				continue;
			} else if (isTransform) {
				continue;
			} else if (isGrater) {
				continue;
			} else if (isIngredientInThePlate) {
				continue;
			} else if (!isDirectlyRelatedToIngredient && isUnityInputDetectorBehaviour) {
				inputDetectorsToDestroy.Add((UnityInputDetectorBehaviour) component);
			} else if (isDirectlyRelatedToIngredient && (isCollider || isDrag3d || isUnityInputDetectorBehaviour || isIngredient)) {
				continue;
			} else {
				
				DestroyImmediate(component);
			}
		}
		foreach (UnityInputDetectorBehaviour component in inputDetectorsToDestroy) {
			DestroyImmediate(component);
		}
	}

	/// <summary>
	/// Leaves dragging switched off, with no camera override and no plane snapping, and the root
	/// input detector enabled; throws if the root lacks Drag3d or UnityInputDetectorBehaviour.
	/// </summary>
	private void ResetDrag3d() {
		GetComponent<Drag3d>().enabled = false;
		GetComponent<Drag3d>().overrideCamera = null;
		GetComponent<Drag3d>().SetPutObjectOnPlane(false);
		GetComponent<UnityInputDetectorBehaviour>().enabled = true;
	}
	
	/// <summary>
	/// Every collider found is enabled and made a trigger, so after a reset contacts arrive as
	/// trigger events rather than physical collisions.
	/// </summary>
	private void ResetCollider() {
		Collider[] colliders = transform.GetComponentsInChildren<Collider>();
		foreach(Collider col in colliders) {
			col.enabled = true;
			col.isTrigger = true;
		}
	}

	void OnDragStart(Drag3d drag) {
		if(OnIngredientDragStart!= null) OnIngredientDragStart(this);
	}
	
	void OnDrag(Drag3d drag) {
		if(OnIngredientDrag!= null) OnIngredientDrag(this);
	}
	
	void OnDragEnd(Drag3d drag) {
		if(OnIngredientRelease!= null) OnIngredientRelease(this);
	}

	/// <summary>
	/// Clamps before use, e.g. 1.4 is stored and sent to _Blend as 1, and -0.2 as 0; only renderers
	/// on active objects are updated.
	/// </summary>
	public virtual void SetCookedLevel(float friedLevel) {
		friedLevel = Mathf.Clamp01(friedLevel);
        
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
        foreach (Renderer r in renderers)
        {
                r.material.SetFloat("_Blend", friedLevel);
        }
        
		cookedLevel = friedLevel;
	}

	public virtual float GetCookedLevel() {
		return cookedLevel;
	}
	
	/// <summary>
	/// Unlike SetCookedLevel, this stores and forwards the value unclamped.
	/// </summary>
	public void SetVinegarLevel(float vinegarLevel) {
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach(Renderer r in renderers) {
			r.material.SetFloat("_BlendVinegar", vinegarLevel);
		}
		
		this.vinegarLevel = vinegarLevel;
	}

	public float GetVinegarLevel() {
		return vinegarLevel;
	}

    /// <summary>
    /// Needs both direct children by these names; it does nothing if either is missing or the
    /// out-of-fridge model is already active.
    /// </summary>
    public void SwitchToOutFridgeModel()
    {
        Transform inFridgeModel = transform.FindChild("3dmodelinfridge");
        Transform outFridgeModel = transform.FindChild("3dmodeloutfridge");
        if (inFridgeModel != null && outFridgeModel != null && !outFridgeModel.gameObject.activeSelf)
        {
            GameObject inFridge = inFridgeModel.gameObject;
            GameObject outFridge = outFridgeModel.gameObject;

            inFridge.SetActive(false);
            outFridge.SetActive(true);
        }
    }

    /// <summary>
    /// Mirror of SwitchToOutFridgeModel; a no-op when the in-fridge model is already active.
    /// </summary>
    public void SwitchToInFridgeModel()
    {
        Transform inFridgeModel = transform.FindChild("3dmodelinfridge");
        Transform outFridgeModel = transform.FindChild("3dmodeloutfridge");
        if (inFridgeModel != null && outFridgeModel != null && !inFridgeModel.gameObject.activeSelf)
        {
            GameObject inFridge = inFridgeModel.gameObject;
            GameObject outFridge = outFridgeModel.gameObject;

            inFridge.SetActive(true);
            outFridge.SetActive(false);
        }
    }

	/// <summary>
	/// Replaces the visible model with an active copy of the 3dmodelmixed template, marks the
	/// ingredient mixed, forbids grating and resets the slice count.
	/// </summary>
	public virtual void SwitchToMixedModel() {
		// Deactivates every descendant, nested ones included, so only the clone added below ends
		// up shown.
		DesactivateAllModel();
		
		Transform modelMixed = transform.FindChild("3dmodelmixed");
		if(modelMixed!=null) {
			// The template is activated just long enough to be cloned, so the copy starts active
			// while the template goes back to inactive.
			modelMixed.gameObject.SetActive(true);
			GameObject mixedModel = Instantiate(modelMixed.gameObject, modelMixed.position, modelMixed.rotation) as GameObject;
			mixedModel.transform.parent = transform;
			modelMixed.gameObject.SetActive(false);
		}
		// Re-applies the stored cooked level so the clone's renderers, now the only active ones,
		// get the same _Blend value.
		SetCookedLevel(GetCookedLevel());
		SetAllowGratted(false);
		isMixed = true;
		SetNumberOfSlice(0);
	}
	private void DesactivateAllModel() {
		Transform[] models = GetComponentsInChildren<Transform>();
		foreach(Transform model in models) {
			if(model != transform) {
				model.gameObject.SetActive(false);
			}
		}
	}

	public void PlayMixtureAnimation() {
		GetComponentInChildren<Animation>().Play();
	}

    /// <summary>
    /// Tweens _OverallAlpha from the first renderer's current value to 0 over 4 seconds, after
    /// which OnFadeOut disables the renderers; needs at least one renderer in the hierarchy.
    /// </summary>
    public void FadeOut()
    {
        GetAllRendererInChildren();
        // Stopped first so a running fade-in cannot keep raising alpha against this fade.
        iTween.StopByName(gameObject, "ingredientFadeIn");
        Hashtable fadeOutHash = new Hashtable
        {
            {"name", "ingredientFadeOut"},
            {"easetype", iTween.EaseType.easeOutCubic},
            {"from", ingredientRenderers[0].material.GetFloat("_OverallAlpha")},
            {"to", 0f},
            {"onupdate", "UpdateOverallAlpha"},
            {"onupdatetarget", gameObject},
            {"oncomplete", "OnFadeOut"},
            {"time", 4f}
        };	  
        // iTween calls UpdateOverallAlpha on this object by name on each update and OnFadeOut when
        // the tween completes.
        iTween.ValueTo(gameObject, fadeOutHash);
    }

    /// <summary>
    /// Starts from the alpha shown before the renderers are re-enabled at alpha 1: 0 when they
    /// were hidden, so a faded-out or hidden ingredient fades in.
    /// </summary>
    public void FadeIn()
    {
        GetAllRendererInChildren();
        float fromAlpha = ingredientRenderers[0].enabled ? ingredientRenderers[0].material.GetFloat("_OverallAlpha") : 0f;
        // ShowMeshes forces alpha to 1; setting it straight back to fromAlpha keeps the first
        // visible frame from flashing at full opacity.
        ShowMeshes();
        UpdateOverallAlpha(fromAlpha);
        iTween.StopByName(gameObject, "ingredientFadeOut");
        Hashtable fadeInHash = new Hashtable
        {
            {"name", "ingredientFadeIn"},
            {"easetype", iTween.EaseType.easeOutCubic},
            {"from", fromAlpha},
            {"to", 1f},
            {"onupdate", "UpdateOverallAlpha"},
            {"onupdatetarget", gameObject},
            {"time", .8f}
        };
        iTween.ValueTo(gameObject, fadeInHash);
    }

	/// <summary>
	/// Clears and refills the shared list rather than allocating a new one on each call.
	/// </summary>
	private void GetAllRendererInChildren()
	{
		if (ingredientRenderers == null)
			ingredientRenderers = new List<Renderer>();
		ingredientRenderers.Clear();
		LookForRendererIn(transform);
	}

	private void LookForRendererIn(Transform parent)
	{
		if (parent.renderer != null)
		{
			ingredientRenderers.Add(parent.renderer);
		}

		Transform[] transforms = parent.GetComponentsInChildren<Transform>();
		foreach(Transform trans in transforms)
		{
			if(trans == parent) continue;
			LookForRendererIn(trans);
		}
	}


	/// <summary>
	/// Receives the tweened value from iTween; the renderer list is rebuilt on every call, so
	/// renderers added mid-fade are also updated.
	/// </summary>
	private void UpdateOverallAlpha(float alpha)
	{
		GetAllRendererInChildren();
		foreach (Renderer rend in ingredientRenderers)
			rend.material.SetFloat("_OverallAlpha", alpha);
	}

	private void OnFadeOut()
	{
		HideMeshes();
	}

	/// <summary>
	/// Both fades are stopped first so neither keeps writing alpha after the renderers are
	/// disabled.
	/// </summary>
	public void HideMeshes()
	{
		iTween.StopByName(gameObject, "ingredientFadeOut");
		iTween.StopByName(gameObject, "ingredientFadeIn");
		GetAllRendererInChildren();
		foreach (Renderer rend in ingredientRenderers)
			rend.enabled = false;
	}

	/// <summary>
	/// Stopping the fade-out here keeps its completion callback from hiding the meshes just shown.
	/// </summary>
	public void ShowMeshes()
	{
		iTween.StopByName(gameObject, "ingredientFadeOut");
		iTween.StopByName(gameObject, "ingredientFadeIn");
		GetAllRendererInChildren();
		foreach (Renderer rend in ingredientRenderers)
		{
			rend.enabled = true;
			rend.material.SetFloat("_OverallAlpha", 1f);
		}
	}

	/// <summary>
	/// Throws if no active GratterPoint exists below the ingredient.
	/// </summary>
	public Transform GetGratterTransform() {
		return GetComponentInChildren<GratterPoint>().transform;
	}
	
	#region highlight animation
	/// <summary>
	/// Starts highlight animation
	/// </summary>
	
	public void StartHighlight()
	{
		GrowBig();
		beingHighlighted = true;
	}
	
	private Vector3 originalScale;
	/// <summary>
	/// One half of an endless pulse: the scale tweens to 1.3 times its current value over 1 second,
	/// then GrowSmall tweens back to originalScale and calls GrowBig again, e.g. 1 to 1.3 to 1
	/// every 2 seconds.
	/// </summary>
	private void GrowBig()
	{
		if (OnIngredientGrowing != null)
		{
			OnIngredientGrowing(this);
		}
		// Recaptured on each cycle; because GrowSmall ends exactly at this value, it stays the
		// pre-highlight scale while the pulse runs.
		originalScale = transform.localScale;
		object[] args = new object[]
		{
			"name", "ingredientGrowBig",
			"scale", transform.localScale * 1.3f, 
			"easetype", iTween.EaseType.easeInOutCubic, 
			"time", 1f, 
			"oncompletetarget", gameObject, 
			"oncomplete", "GrowSmall"
		};
		iTween.ScaleTo(gameObject, iTween.Hash(args));		
	}
	
	private void GrowSmall()
	{		
		object[] args = new object[]
		{
			"name", "ingredientGrowSmall",
			"scale", originalScale, 
			"easetype", iTween.EaseType.easeInOutCubic, 
			"time", 1f, 
			"oncompletetarget", gameObject, 
			"oncomplete", "GrowBig"
		};
		iTween.ScaleTo(gameObject, iTween.Hash(args));			
	}
	
	/// <summary>
	/// Restores the scale captured by the latest GrowBig; an ingredient not highlighted is left as it
	/// is.
	/// </summary>
	public void StopHighlight()
	{
		if (!beingHighlighted) return;
		beingHighlighted = false;
		// Both tween names are stopped because the pulse may be in either phase.
		iTween.StopByName(gameObject, "ingredientGrowSmall");
		iTween.StopByName(gameObject, "ingredientGrowBig");
		transform.localScale = originalScale;
	}
	
	private bool beingHighlighted = false;
	public bool IsHighlighted()
	{
		return beingHighlighted;
	}
		
	#endregion highlight animation
		
	#region blinking animation
	/// <summary>
	/// Starts blink animation
	/// </summary>	
	public void Blink()
	{
		// Each call flips visibility and schedules itself again 0.5 seconds later, so the
		// ingredient blinks until StopBlink.
		ToggleRenderer();
		Invoke("Blink", .5f);
	}
	
	public void StopBlink()
	{
		// CancelInvoke without an argument cancels every pending Invoke on this component; the
		// renderers are then forced visible so blinking never ends hidden.
		CancelInvoke();
		ActivateRenderer();
	}
		
	/// <summary>
	/// The visible flag only records the last state set by blinking, so HideMeshes and ShowMeshes
	/// calls are not reflected in it.
	/// </summary>
	private void ToggleRenderer()
	{
		if (visible)
		{
			DesactivateRenderer();
		} else {
			ActivateRenderer();
		}
	}
	
	private void DesactivateRenderer()
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach (Renderer rend in renderers)
		{
			rend.enabled = false;	
		}
		visible = false;
	}
	
	private void ActivateRenderer()
	{	
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach (Renderer rend in renderers)
		{
			rend.enabled = true;	
		}
		visible = true;
	}
	#endregion
	
	/// <summary>
	/// Moves every renderer's transform to its parent's origin, gathering separate pieces at one
	/// point.
	/// </summary>
	public virtual void ConcentratePiecesInOnePoint() {
		Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
		
		foreach(Renderer renderer in renderers) {
			renderer.transform.localPosition = new Vector3(0, 0, 0);
		}
	}

	#region in kitchen scene
	/// <summary>
	/// Resets the components, then re-enables dragging; when a kitchen dragging plane exists, the
	/// drag is constrained to the plane through its position with its normal, and the object is
	/// placed onto it.
	/// </summary>
	public virtual void SetIngredientsComponentOnTable() {
		ResetIngredientComponents();
		GetComponent<Drag3d>().enabled = true;
		
		CookingScene cookingScene = SceneStepManager.GetSceneByType(SceneType.CookingScene) as CookingScene;
		
		IngredientDraggingPlaneInKitchen plane = CookingSceneObjectHelper.GetInstance().GetIngredientDraggingPlaneInKitchen();
		if(plane != null) {
			Plane draggingPlane = plane.GetDraggingPlane();
			GetComponent<Drag3d>().SetPlane(draggingPlane.normal, plane.transform.position);
			
			GetComponent<Drag3d>().SetPutObjectOnPlane(true);
		}
	}

	/// <summary>
	/// Acts only when an IngredientInThePlate child exists, and then needs a direct child named
	/// OnContainerPoint. The root rotation is reset to identity, the child takes the point's
	/// rotation at once, and it slides to the point's local position over 0.3 seconds.
	/// </summary>
	public virtual void PositionIngredientOnTheContainer () {
		IngredientInThePlate ingredientInside = GetComponentInChildren<IngredientInThePlate>();
		if (ingredientInside != null) {
			transform.rotation = new Quaternion(0, 0, 0, 1);
			Transform point = transform.Find("OnContainerPoint");
			ingredientInside.transform.localRotation = point.localRotation;		
			iTweenParams itweenParam = new iTweenParams();
			itweenParam.position = point.localPosition;
			itweenParam.isLocal = true;
			itweenParam.time = 0.3f;
			iTween.MoveTo(ingredientInside.gameObject, itweenParam.ToHash());
		}
	}

	/// <summary>
	/// Same placement as PositionIngredientOnTheContainer, but it uses inPlatePoint and is applied
	/// instantly, without a tween.
	/// </summary>
	public virtual void PositionIngredientInThePlate () {
		IngredientInThePlate ingredientInside = GetComponentInChildren<IngredientInThePlate>();
		if (ingredientInside != null) {
		    transform.rotation = new Quaternion(0, 0, 0, 1);
			Transform point = transform.Find("inPlatePoint");
			ingredientInside.transform.localRotation = point.localRotation;
			ingredientInside.transform.localPosition = point.localPosition;
		}
	}

	/// <summary>
	/// True as soon as one rigidbody is awake; with no rigidbodies the ingredient counts as still.
	/// Sleeping is the physics engine's resting threshold, hence approximate.
	/// </summary>
	public bool IsApproximatelyMoving() {
		bool isMoving = false;
		Rigidbody[] rbs = GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody rb in rbs){
			if (!rb.IsSleeping()){
				isMoving = true;
				break;
			}
		}
		return isMoving;
	}
	#endregion 

	/// <summary>
	/// These virtual hooks pass the ingredient to the shared StandardBehaviorInUtensil routines; a
	/// subclass overrides one to give that ingredient its own handling in that utensil.
	/// </summary>
	public virtual void PrepareIngredientForTheBoard ()
	{
		StandardBehaviorInUtensil.PrepareForTheBoard(this);
	}

	#region physic and action in pan
	public virtual void PrepareSliceableIngredient() {
		StandardBehaviorInUtensil.PrepareForSlice(this);
	}

	public virtual void PrepareGrattableIngredient() {
		StandardBehaviorInUtensil.PrepareForGrat(this);
	}
	public virtual void PrepareBoiledIngredient() {
		StandardBehaviorInUtensil.PrepareForBoil(this);
	}
	
	public virtual void ActivateBoilingPhysic() {
	    StandardBehaviorInUtensil.ActivateBoilingPhysic(this);
	}
	
	public virtual void DectivateBoilingPhysic() {
	    StandardBehaviorInUtensil.DectivateBoilingPhysic(this);
	}

	public virtual void UpdateBoilingMove(float boilingMagnitude) {
		StandardBehaviorInUtensil.UpdateBoilingMove(this, boilingMagnitude);
	}

	public virtual void LimitBoilingMoves(float limitY) {
        StandardBehaviorInUtensil.LimitBoilingMoves(this, limitY);
	}
	
	public virtual void PrepareFriedIngredient() {
		StandardBehaviorInUtensil.PrepareForFry(this);
	}
	
	public virtual void PrepareBakeIngredient() {
		StandardBehaviorInUtensil.PrepareForBake(this);
	}
	#endregion

	#region physic and action in mixer
	public virtual void PrepareMixIngredient() {
        StandardBehaviorInUtensil.PrepareForMix(this);
	}

	public virtual void OrientateIngredientForTheMixer() {
        StandardBehaviorInUtensil.OrientateIngredientForTheMixer(this);
	}

	public virtual void StopPhysicForMixIngredient() {
        StandardBehaviorInUtensil.StopPhysicForMixIngredient(this);
	}
	#endregion

	#region physic and action in final scene
	/// <summary>
	/// The final-scene hooks work the same way through StandardBehaviorInFinalUtensil.
	/// </summary>
	public virtual void PrepareSoupBoiledIngredient() {
        StandardBehaviorInFinalUtensil.PrepareForSoup(this);
	}
	
	public virtual void ResetIngredientPhysicInPot() {
        StandardBehaviorInFinalUtensil.ResetIngredientPhysicInPot(this);
	}

	public virtual void PutIngredientInTheWok() {
        StandardBehaviorInFinalUtensil.PutIngredientInTheWok(this);
	}

	public virtual void PutIngredientInWokDish(DishBase wokDish) {
        StandardBehaviorInFinalUtensil.PutIngredientInWokDish(this,wokDish);
	}

    public virtual void WokSimulateCook()
    {
        StandardBehaviorInFinalUtensil.WokSimulateCook(this);
    }

	public virtual void PutIngredientInSaladBowl() {
        StandardBehaviorInFinalUtensil.PutIngredientInSaladBowl(this);
    }

	public virtual void PutIngredientInSaladDish(DishBase saladDish)
	{
        StandardBehaviorInFinalUtensil.PutIngredientInSaladDish(this, saladDish);
	}

	public virtual void PrepareIngredientInPlate(FitInSpace fitInSpace) {
        StandardBehaviorInFinalUtensil.PrepareForPlate(this,fitInSpace);
	}
		
	public virtual void SetParentPositionOnly(Vector3 newPosition)
	{
        StandardBehaviorInFinalUtensil.SetParentPositionOnly(this,newPosition);
	}
	
	public virtual void ControlFallingDirection()
	{
        StandardBehaviorInFinalUtensil.ControlFallingDirection(this);
	}


	public virtual void PrepareSaladPhysic() {
        StandardBehaviorInFinalUtensil.PrepareSaladPhysic(this);
	}


	#endregion
		
}
