/*
 * Runs the fridge step of the kitchen flow through the InitializeScene and StartScene overrides.
 * InitializeScene places the animal at the helper's marker and prepares the panda. StartScene
 * reactivates the swipe container, restores the ingredient container, opens the fridge and shows
 * the order picture. Ingredient dragging is toggled by enabling or disabling the colliders of
 * every IngredientBase under the swipe container and the ingredient container. Pressing the
 * LeftDone button runs GoToKitchenScene once EnableNextButton has subscribed it.
 * OnPandaGoToKitchen then clears the slots, closes the fridge and switches to the cooking scene.
 */
using UnityEngine;

public class FridgeScene : AsianKitchenScene {

	public Camera ingredientCamera;
	public PandaControllerInKitchenScene pandaController;
	public IngredientContainer ingredientContainer;

	private bool isSceneFinished;

	private bool isNextButtonEnabled;

	private RestaurantAnimal animal;

	void Start () {
		ingredientCamera.enabled = false;
		// CheckButtonsOnDestroy removes the LeftDone handler if this scene is destroyed while the
		// button is still showing.
		OnBeingDestroyed += CheckButtonsOnDestroy;
	}

	public override void InitializeScene(){
		isNextButtonEnabled = false;

		ingredientCamera.enabled = true;

		// The animal is fetched only once and reused on later InitializeScene calls.
		if(animal == null) {
			animal = AnimalManager.GetAnimal();
		}
		AdjustAnimalPosition();

		if (Input.multiTouchEnabled) {
			Input.multiTouchEnabled = false;
		}

		pandaController.InitializeInFridge();
	}

	public override void StartScene(){
		// This is reactivated here because DisablePageSwipeContainer deactivates it when the scene
		// is left.
		FridgeSceneObjectHelper.GetInstance().pagedeSwipeContainer.gameObject.SetActive(true);
		isSceneFinished = false;
		AdjustIngredientCamera();
		InitialIngredientContianer();
		// InitialFridge runs after the container reset, so slots are filled and the limit is on
		// before the door starts opening.
		InitialFridge();
		InitialFoodPic();
	}
	
	private void DisablePageSwipeContainer()
	{	
		FridgeSceneObjectHelper.GetInstance().pagedeSwipeContainer.FridgeSceneStart(false);
		FridgeSceneObjectHelper.GetInstance().pagedeSwipeContainer.gameObject.SetActive(false);
	}

	public Camera GetMainCamera(){
		return GetStartCamera();
	}

	public Camera GetIngredientCamera(){
		return ingredientCamera;
	}
	
	public void EnableIngredientCamera(bool enable)
	{
		if(enable)
		{
			ingredientCamera.enabled = true;
		}else{
			ingredientCamera.enabled = false;
		}
	}
	
	private void OnUIButtonTouch(UIButtonType buttonType){
		GoToKitchenScene();
	}

	public void GoToKitchenScene(){

		// Colliders are switched off first so no ingredient can be dragged once the panda has been
		// sent off.
		DisableIngrediensDrag();
		pandaController.PandaGoToKitchen();
        DisableNextButton();
		isSceneFinished = true;
		
		DragLever draglever = GetComponentInChildren<DragLever>();
		
		draglever.StopPlayingHint();
		// Disabling the lever collider stops further touches on the lever after the scene has
		// finished.
		draglever.collider.enabled = false;
	}

	private void AdjustAnimalPosition(){
		GameObject animalPosition = FridgeSceneObjectHelper.GetInstance().animalPosition;

		animal.transform.position = animalPosition.transform.position;
		animal.transform.rotation = animalPosition.transform.rotation;
		animal.transform.localScale = animalPosition.transform.localScale;

		// The head controller uses the start camera together with the helper's plane collider so
		// the animal can follow the pointer.
		animal.InitializeHeadController(GetStartCamera(), FridgeSceneObjectHelper.GetInstance().animalLookAtMousePlane);
		animal.StartLookAtTarget(FridgeSceneObjectHelper.GetInstance().lookAtPosition);
	}

	private void AdjustIngredientCamera(){
		ingredientCamera.enabled = true;
		ingredientCamera.nearClipPlane = 0.5f;
	}

	private void InitialIngredientContianer(){
		ingredientContainer.InitializeContainerSize();
		ingredientContainer.GetComponentInChildren<Renderer>().enabled = true;
		Transform detector = ingredientContainer.transform.FindChild("Detector");
		detector.collider.enabled = true;

	}

	public void OnPandaGoToKitchen(){
		// This undoes InitialFridge by emptying the slots, closing the door, lifting the limit and
		// hiding the swipe container, and it also moves on to the cooking scene.
		ingredientContainer.SetAllSlotsToEmpty();
		GetComponentInChildren<Fridge>().Close();
		ingredientCamera.enabled = false;
		SceneStepManager.GoToScene(SceneType.CookingScene, TransitionType.Directly);
		GetComponentInChildren<ingredientInFridgeListener>().EnableLimit(false); // disable limit
		DisablePageSwipeContainer();
	}

	private void InitialFridge(){
		GetComponentInChildren<NewIngredientVerticalControler>().FillEmptySlots(); // this must be in front of the third frame
		GetComponentInChildren<ingredientInFridgeListener>().EnableLimit(true);
		GetComponentInChildren<Fridge>().Open();
		GetComponentInChildren<DragLever>().EnableDragging();
		FridgeSceneObjectHelper.GetInstance().pagedeSwipeContainer.FridgeSceneStart(true);
		
	}

	private void InitialFoodPic(){
		GetComponentInChildren<PictureInFridge>().ChangeToOrderPicture(AsianKitchenManager.GetCategoryType());
	}

	public bool GetIsSceneFinished(){
		return isSceneFinished;
	}

	private void DisableIngrediensDrag()
	{
		// Ingredients without a collider are skipped. EableIngrediensDrag below is the exact
		// mirror of this method.
		IngredientBase[] ingredientsInFridge = FridgeSceneObjectHelper.GetInstance().pagedeSwipeContainer.GetComponentsInChildren<IngredientBase>();
        foreach (IngredientBase ingredientInFridge in ingredientsInFridge)
        {
			if (ingredientInFridge.collider != null)
			{
                ingredientInFridge.collider.enabled = false;
			}
        }
		
		IngredientBase[] ingredientsInContainer = ingredientContainer.GetComponentsInChildren<IngredientBase>();
		foreach (IngredientBase ingredientInContainer in ingredientsInContainer)
		{
			if (ingredientInContainer.collider != null)
			{
				ingredientInContainer.collider.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Fridge calls this 2.2 seconds after the door-open tween completes.
	/// </summary>
	public void EableIngrediensDrag()
	{
		IngredientBase[] ingredientsInFridge = FridgeSceneObjectHelper.GetInstance().pagedeSwipeContainer.GetComponentsInChildren<IngredientBase>();
		foreach (IngredientBase ingredientInFridge in ingredientsInFridge)
		{
			if (ingredientInFridge.collider != null)
			{
				ingredientInFridge.collider.enabled = true;
			}
		}
		
		IngredientBase[] ingredientsInContainer = ingredientContainer.GetComponentsInChildren<IngredientBase>();
		foreach (IngredientBase ingredientInContainer in ingredientsInContainer)
		{
			if (ingredientInContainer.collider != null)
			{
				ingredientInContainer.collider.enabled = true;
			}
		}
	}

    public void EnableNextButton()
    {
        AsianKitchenUI.GetUIButtonByType(UIButtonType.LeftDone).ShowButton();
        // IngredientContainer calls this only when GetIfNextButtonEnabled is false, which keeps
        // the handler from being added twice.
        AsianKitchenUI.GetUIButtonByType(UIButtonType.LeftDone).OnUIButtonTouch += OnUIButtonTouch;
		isNextButtonEnabled = true;
    }
	
	public void DisableNextButton()
    {
        AsianKitchenUI.GetUIButtonByType(UIButtonType.LeftDone).HideButton();
        AsianKitchenUI.GetUIButtonByType(UIButtonType.LeftDone).OnUIButtonTouch -= OnUIButtonTouch;
		isNextButtonEnabled = false;
    }

	public bool GetIfNextButtonEnabled(){
		return isNextButtonEnabled;
	}
	
	private void CheckButtonsOnDestroy(){
		AsianKitchenButton button = AsianKitchenUI.GetUIButtonByType(UIButtonType.LeftDone);
		
		// The handler is removed only while the button is visible, matching the state
		// EnableNextButton leaves it in. The method then unsubscribes itself from
		// OnBeingDestroyed.
		if (button.IsVisible())
		{
			button.HideButton();
			button.OnUIButtonTouch -= OnUIButtonTouch;
		}
		
		OnBeingDestroyed -= CheckButtonsOnDestroy;
	}
}
