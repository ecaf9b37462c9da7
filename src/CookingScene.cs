/*
 * Runs the kitchen overview of the cooking game. It lays out the ingredients brought from the
 * fridge on the table, hands a dropped ingredient to a utensil scene or to the final dish, and
 * takes the ingredient back when the utensil is done. IngredientInitialPosition calls
 * OnIngredientOnKitchenTable when the layout ends. IngredientListenerInCookingScene then ends each
 * valid drop in StartUtensil or AddIngredientInFinalScene. StartUtensil and UtensilDone bracket
 * one utensil visit and share utensilInUse and ingredientInUse; between them the stove, the panda
 * and kitchen dragging are switched off. GoToFinalScene leaves for the final scene once the last
 * ingredient is added, or when the final utensil is touched while it holds something.
 */
using UnityEngine;


public class CookingScene : AsianKitchenScene
{
	/// <summary>
	/// Cached from the singleton in Start. InitializeScene and AddIngredientInFinalScene read it.
	/// </summary>
	private CookingSceneObjectHelper objectHelper;
	public CookingSceneBird bird;
	public KitchenStove kitchenStove;
	public Collider overViewTouchPanel;
    public Collider pandaEyesFollowPanel;
	public IngredientSteamController steamController;
	/// <summary>
	/// Set by StartUtensil and read by UtensilDone to free the utensil again. Reinitialize sets it
	/// back to null.
	/// </summary>
	private Utensil utensilInUse;
	/// <summary>
	/// Set when GoToFinalScene leaves for the final scene. Reinitialize re-enables its collider,
	/// then clears it along with finalSceneBeingUsed.
	/// </summary>
	private FinalUtensil finalSceneInUse;	
	private IngredientBase ingredientInUse;
	private PandaControllerInKitchenScene pandaController;
	private bool finalUtensilAnimationDemoDeactivated;
	private bool buttonServeDisplayed;
	private bool finalSceneBeingUsed;

	/// <summary>
	/// Kitchen input starts switched off. pandaController may still be null here, which
	/// DeactivateInteractionInKitchen tolerates by skipping the panda.
	/// </summary>
	private void Start () 
    {
		objectHelper = CookingSceneObjectHelper.GetInstance();
		DeactivateInteractionInKitchen();
		FinalScene.GetFinalScene().GetFinalUtensil().OnFinalSceneTouched += OnFinalSceneTouched;	
	}
	
	private void Update () 
    {
	}
	
	public void SetFinalUtensilAnimationDemoDeactivated(bool b) {
		finalUtensilAnimationDemoDeactivated = b;
	}

	public void SwitchIngredientInUse(IngredientBase anIngredient)
	{
		ingredientInUse = anIngredient;
	}

	/// <summary>
	/// Hides the utensil that the current category does not use and links the panda to this scene.
	/// StartScene relies on the pandaController assigned here.
	/// </summary>
	public override void InitializeScene() 
    {
		objectHelper.GetIngredientLabelManager().InitializeIngredientLabelManager();
		UpdateUtensilBaseOnCategory();
		InitializePanda();
	}

	private void InitializePanda()
	{
		pandaController = CookingSceneObjectHelper.GetInstance().pandaController;
		pandaController.InitializeInKitchen(this);	
	}
	
	/// <summary>
	/// Coming from the fridge, the panda walks to the ingredient spot and utensil and final-scene
	/// state are left as they are. Coming from any other scene, that state is reset. In both cases
	/// the stove and panda colliders are re-enabled, and the near clip plane goes back to 3 from
	/// the 0.5 used for utensil and final scenes.
	/// </summary>
	public override void StartScene() 
    {
        Camera.main.nearClipPlane = 3;
		SceneType previousSceneType = SceneStepManager.GetPreviousSceneType();
		if (previousSceneType == SceneType.FridgeScene) 
        {
			pandaController.PandaGoToIngredientInitialPosition();
		} 
        else 
        {
			Reinitialize();
		}	
		ActivateInteractionInKitchen();
	}

	/// <summary>
	/// Invoke calls PlaceIngredientOnKitchenTable by name after half a second, so renaming that
	/// method breaks this call.
	/// </summary>
	public void PutAndPrepareIngredientOnKitchenTable()
	{
		Invoke("PlaceIngredientOnKitchenTable", 0.5f);	
	}
	private void PlaceIngredientOnKitchenTable()
	{
		// Expects an IngredientInitialPosition among this object's children. It lays out the
		// ingredients, then starts the inactivity timer that highlights one ingredient if none is
		// dragged.
		IngredientInitialPosition ingredientInitialPosition = GetComponentInChildren<IngredientInitialPosition>();
		ingredientInitialPosition.PlaceIngredientOnKitchenTable();
		ingredientInitialPosition.ActivateInactivityCounter();	
	}
	
	/// <summary>
	/// Called back by IngredientInitialPosition after the last ingredient has popped out onto the
	/// table.
	/// </summary>
	public void OnIngredientOnKitchenTable()
	{
		pandaController.HideContainerInHand();
		ListenToIngredientDrag();	
	}
	
	private void ListenToIngredientDrag()
	{
		// Registers every ingredient under the initial positions with the listener, which then
		// handles drag start and release for each of them.
		IngredientListenerInCookingScene ingredientListener = GetComponentInChildren<IngredientListenerInCookingScene>();
		IngredientInitialPosition ingredientInitialPosition = GetComponentInChildren<IngredientInitialPosition>();
		IngredientBase[] ingredients = ingredientInitialPosition.GetComponentsInChildren<IngredientBase>();
		foreach (IngredientBase ingredient in ingredients) 
        {
			ingredientListener.AddIngredientToListenTo(ingredient);
		}
	}
	
	public void SetIngredientInUse(IngredientBase anIngredient) 
    {
		ingredientInUse = anIngredient;
	}
	
	public IngredientBase GetIngredientInUse() 
    { 
		return ingredientInUse;	
	}

	/// <summary>
	/// The utensil is marked busy and given the ingredient before the scene switch. The ingredient
	/// is moved to (10,10,10) and unparented, so it leaves the table layout. ingredientInUse must
	/// be assigned before ChangeIngredientFormBasedOnUtensil, which reads that field rather than a
	/// parameter.
	/// </summary>
	public void StartUtensil(Utensil utensil, IngredientBase ingredient) 
    {
	    Camera.main.nearClipPlane = 0.5f;
		FinalScene.GetFinalScene().GetFinalUtensil().DesactivateCollider();
		ingredient.SwitchToOutFridgeModel();
		IngredientsHelper.DesactivateIngredientInKitchenDrag();		
		utensilInUse = utensil;	
		utensilInUse.SetIsFreeTo(false);		
		ingredientInUse = ingredient;
		utensilInUse.SetIngredient(ingredientInUse);
		ingredient.transform.position = new Vector3(10,10,10);
		ingredientInUse.transform.parent = null;	
		ChangeIngredientFormBasedOnUtensil(utensil);
		SceneStepManager.GoToScene(utensilInUse.GetUtensilSceneType(), TransitionType.Directly);
		ingredient.FadeIn();
		DeactivateInteractionInKitchen();
	}

	/// <summary>
	/// The ingredient's collider is disabled so it cannot be dragged again, and it is removed from
	/// the IngredientsHelper list. When that list becomes empty (say, the third of three
	/// ingredients is added), the game moves to the final scene without waiting for a touch.
	/// </summary>
	public void AddIngredientInFinalScene(FinalUtensil finalScene, IngredientBase anIngredient) 
    {
		objectHelper.pandaController.LookAtIngredient();
		ingredientInUse = anIngredient;
		anIngredient.SetIsInFinalScene(true);
		anIngredient.collider.enabled = false;
		ChangeIngredientFormBasedOnFinalScene(finalScene);
		anIngredient.FadeIn();	
		finalScene.AddIngredient(anIngredient);	
		IngredientsHelper.RemoveIngredient(anIngredient);
		if (IngredientsHelper.GetIngredients().Count == 0) 
        {
			GoToFinalScene(finalScene);
		}
		
	}

	/// <summary>
	/// The Egg and MixtureIngredient checks are independent. Any other ingredient type keeps its
	/// form.
	/// </summary>
	private void ChangeIngredientFormBasedOnUtensil(Utensil utensilScene) 
    {
		if (ingredientInUse is Egg) 
        {
			Egg egg = ingredientInUse as Egg;
			egg.SwitchEggStateBasedOnEnter(utensilScene);
		}
		
		if (ingredientInUse is MixtureIngredient) 
        {
			MixtureIngredient mixture = ingredientInUse as MixtureIngredient;
			mixture.SwitchMixtureStateBasedOnEnter(utensilScene);
		}
	}
	private void ChangeIngredientFormBasedOnFinalScene(FinalUtensil finalScene) 
    {
		
		if (ingredientInUse is Egg) 
        {
			Egg egg = ingredientInUse as Egg;
			egg.SwitchEggStateBasedOnEnter(finalScene);
		}
		
		if (ingredientInUse is MixtureIngredient) 
        {
			MixtureIngredient mixture = ingredientInUse as MixtureIngredient;
			mixture.SwitchMixtureStateBasedOnEnter(finalScene);
		}
	}

	/// <summary>
	/// The steamer category hides the boiling pot and the wok category hides the frying pan. Any
	/// other category keeps both.
	/// </summary>
	private void UpdateUtensilBaseOnCategory()
	{
		if (AsianKitchenManager.GetCategoryType() == CategoryType.Steamer) 
        {
            objectHelper.GetCookingPotScene().gameObject.SetActive(false);
		}
		
		if (AsianKitchenManager.GetCategoryType() == CategoryType.Wok) 
        {
            objectHelper.GetFryingPanScene().gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Undoes StartUtensil: it restores the near clip plane, the final utensil collider and kitchen
	/// dragging, and frees the utensil. Only eggs change state on leaving, and that happens before
	/// the ingredient goes into its plate.
	/// </summary>
	public void UtensilDone() 
    {
	    Camera.main.nearClipPlane = 3;
	    FinalScene.GetFinalScene().GetFinalUtensil().ActivateCollider();
		IngredientsHelper.ActivateIngredientInKitchenDrag();		
		utensilInUse.SetIsFreeTo(true);		

		if (ingredientInUse is Egg) 
        {
			Egg egg = ingredientInUse as Egg;
			egg.SwitchEggStateBasedOnLeave(utensilInUse);
		}

		PutProcessedIngredientInPlate();		
		ActivateInteractionInKitchen();	
	}
	
	private void PutProcessedIngredientInPlate()
	{
		// A mixture switches to the animated flat state unless it is already in the flat cut
		// state, which it keeps.
		if (ingredientInUse is MixtureIngredient) 
        {
			MixtureIngredient mixture = ingredientInUse as MixtureIngredient;
			if (mixture.GetMixtureState() != MixtureState.MixtureFlatCut) 
            {
				mixture.SwitchMixtureState(MixtureState.MixtureFlatAnimated);
			}
		}
		ingredientInUse.GetPlateOnTable().PutIngredientInPlate(ingredientInUse);
		// The steam controller gets both the ingredient and the utensil it came from.
		steamController.OnIngredientToPlate(ingredientInUse, utensilInUse);
	}
	
	private void ActivateInteractionInKitchen() 
    {
		kitchenStove.collider.enabled = true;
		if (pandaController != null) 
        {
			pandaController.ActivatePandaCollider();
		}		
	}
	
	private void DeactivateInteractionInKitchen()
	{
		kitchenStove.collider.enabled = false;
		if (pandaController != null) 
        {
			pandaController.DeactivatePandaCollider();
		}
	}

	/// <summary>
	/// Resets the overview after returning from a utensil or the final scene. The final utensil
	/// collider that GoToFinalScene disabled is re-enabled only if a final scene was actually
	/// entered.
	/// </summary>
	private void Reinitialize()
	{
        InitializePandaEyesFollowInOverView();
		
		if (finalSceneInUse != null) 
        {
			finalSceneInUse.collider.enabled = true;
			finalSceneInUse = null;
			finalSceneBeingUsed = false;
		}
		utensilInUse = null;		
		IngredientsHelper.ActivateIngredientInKitchenDrag();
	}

	/// <summary>
	/// The demo flag is set on every touch. The scene only changes when the final utensil holds at
	/// least one ingredient.
	/// </summary>
	private void OnFinalSceneTouched()
	{
		SetFinalUtensilAnimationDemoDeactivated(true);
		FinalUtensil finalScene = FinalScene.GetFinalScene().GetFinalUtensil();
		if (finalScene.HasIngredientIn()) 
        {
			GoToFinalScene(finalScene);	
		}
		
	}	
	
	/// <summary>
	/// The check is repeated here because AddIngredientInFinalScene calls this method directly. The
	/// panda's eyes stop following the finger and are rebound to pandaEyesFollowPanel. The dish's
	/// collider stays off until Reinitialize.
	/// </summary>
	public void GoToFinalScene(FinalUtensil aFinalScene) 
    {
		if (aFinalScene.HasIngredientIn()) 
        {			
		    Camera.main.nearClipPlane = 0.5f;	
            Panda.GetInstance().StopEyeFollowFinger();		
			finalSceneInUse = aFinalScene;
			aFinalScene.collider.enabled = false;
            InitializePandaEyesFollowInFinalScene();
			finalSceneBeingUsed = true;
			DeactivateInteractionInKitchen();
			IngredientsHelper.DesactivateIngredientInKitchenDrag();
			SceneStepManager.GoToScene(SceneType.FinalScene, TransitionType.Gradually);
		}
	}

    private void InitializePandaEyesFollowInFinalScene()
    {
        Panda.GetInstance().InitializeHeadController(Camera.main, pandaEyesFollowPanel);
    }

    private void InitializePandaEyesFollowInOverView()
    {
        Panda.GetInstance().InitializeHeadController(Camera.main, overViewTouchPanel);
        Panda.GetInstance().StartEyeFollowFinger();
    }

	/// <summary>
	/// Searches all StoveSwitch objects on each call and opens the first one whose switchID
	/// matches. An unknown id does nothing.
	/// </summary>
	public void TurnOnSwitch(int id) 
    {
		StoveSwitch[] stoveSwitches = UnityObjectHelper.FindObjectsByType<StoveSwitch>();
		foreach (StoveSwitch stoveSwitch in stoveSwitches) 
        {
			if (stoveSwitch.switchID == id) 
            {
				stoveSwitch.OpenSwitch();
				break;
			}
		}
	}
	
	/// <summary>
	/// Same search as TurnOnSwitch, but the first matching switch is closed.
	/// </summary>
	public void TurnOffSwitch(int id) 
    {
		StoveSwitch[] stoveSwitches = UnityObjectHelper.FindObjectsByType<StoveSwitch>();
		foreach (StoveSwitch stoveSwitch in stoveSwitches) 
        {
			if (stoveSwitch.switchID == id) 
            {
				stoveSwitch.CloseSwitch();
				break;
			}
		}
	}

	public Utensil GetUtensilInUse() 
    {
		return utensilInUse;
	}

	public bool FinalSceneBeingUsed()
	{
		return finalSceneBeingUsed;
	}
	
	private void BackToEatingScene()
	{
		SceneStepManager.GoToScene(SceneType.EatingScene, TransitionType.Directly);
	}
	
	/// <summary>
	/// Once the panda's climb ends, its eyes resume following the finger over the overview panel.
	/// </summary>
	public void OnClimbLadderFinish()
	{
		InitializePandaEyesFollowInOverView();
	}
	
	public FinalUtensil GetFinalSceneInUse()
	{ 
		return finalSceneInUse;
	}
}
