/*
 * Lays out a vertically paged fridge container and fills its slots with ingredient instances.
 * Start sizes the content collider, positions the PageControl pages, collects every
 * NewSlotInFridge in the scene and fetches the main camera. FillEmptySlots then clones an
 * ingredient, or its vegetarian backup, for each slot marked empty, places it in the slot, marks
 * the slot full and hands the ingredient to an added IngredientInFridge component.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewIngredientVerticalControler : MonoBehaviour {

	List <NewSlotInFridge> slotsInFridge;
	public int PageNumber;
	public IngredientContainer ingredientContainer;
	public ingredientInFridgeListener inFridgeListener;
	public FridgeScene fridgeScene;
	Camera mainCamera;
	// Use this for initialization
	void Start () {
		InitializeContainer();
		GetAllTheSlotsInFridge();
		
		// SetIngredientState passes this camera to every IngredientInFridge it creates.
		mainCamera = fridgeScene.GetMainCamera();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void GetAllTheSlotsInFridge() {
		slotsInFridge = UnityObjectHelper.FindObjectsByTypeAsList<NewSlotInFridge>();
	}

	void InitializeIngredientInSlot() {

		foreach (NewSlotInFridge slot in slotsInFridge) {
		
			GameObject obj;

			if (AsianKitchenManager.IsVegeterianMode() && slot.vegetarianBackUp!=null) {
				obj = (GameObject)Instantiate(slot.vegetarianBackUp);
			}else {
				obj = (GameObject)Instantiate(slot.ingredient);
			}

			IngredientBase ingredient = obj.GetComponent<IngredientBase>();

			PutIngredientInSlot(slot, ingredient);
			slot.SetIfSlotInFridgeIsEmpty(false);
			SetIngredientState(slot,ingredient);
		
		}
	}

	void PutIngredientInSlot(NewSlotInFridge slotInFridge, IngredientBase ingredient) {
		ingredient.transform.parent = slotInFridge.transform;
		ingredient.transform.localScale = ingredient.sizeInFridge;

		// Recorded before any rotationInSlot override, so it holds the model's own rotation.
		slotInFridge.originalRotation = ingredient.GetComponentInChildren<IngredientInThePlate>().transform.localRotation;
		Vector3 pos = Vector3.zero;
		// Setting y to the extent of the ingredient's world bounding box lifts it by half that
		// box's height above the slot origin.
		pos.y = ingredient.IngredientWorldBoundingBox().extents.y;
		ingredient.transform.localPosition = pos;
		// A zero rotationInSlot leaves the model's own rotation in place.
		if (slotInFridge.rotationInSlot!=Vector3.zero) {
			ingredient.GetComponentInChildren<IngredientInThePlate>().transform.localRotation = Quaternion.Euler(slotInFridge.rotationInSlot);
		}
	}
	
	void SetIngredientState(NewSlotInFridge slotInFridge, IngredientBase ingredient) {
		
		ingredient.SwitchToInFridgeModel();
		ingredient.transform.localScale = ingredient.sizeInFridge;
		ingredient.collider.enabled = false;
		IngredientInFridge ingredientInFridge = ingredient.gameObject.AddComponent<IngredientInFridge>();
		ingredientInFridge.InitializeVarables(mainCamera,AnimalManager.GetAnimal(),this,ingredientContainer,inFridgeListener,fridgeScene);
		ingredientInFridge.recordSlot(slotInFridge);
		ingredientInFridge.RecordPositionInFridge();
		ingredient.GetComponent<Drag3d>().normal = new Vector3(0,0,1);
		ingredient.GetComponent<Drag3d>().enabled = false;
	}
	
	public void FillEmptySlots() {
		
		foreach (NewSlotInFridge slot in slotsInFridge) {
			if (slot.IfSlotInFridgeEmpty()) {
				
				GameObject obj;

				// The backup is used only when vegetarian mode is on and the slot has one;
				// otherwise the slot's normal ingredient is cloned.
				if (AsianKitchenManager.IsVegeterianMode() && slot.vegetarianBackUp!=null) {
					obj = (GameObject)Instantiate(slot.vegetarianBackUp);
				}else {
					obj = (GameObject)Instantiate(slot.ingredient);
				}

				IngredientBase ingredient = obj.GetComponent<IngredientBase>();
				
				PutIngredientInSlot(slot, ingredient);
				slot.SetIfSlotInFridgeIsEmpty(false);
				SetIngredientState(slot,ingredient);
				
			}
		}
	}

	void InitializeContainer() {
		float height = GetComponent<BoxCollider>().size.y;
		Vector3 containerSize = GetComponent<BoxCollider>().size;
		// Example: a collider height of 2 with 3 pages makes the content collider 6 tall; offsetY
		// is -3, and pages 0, 1 and 2 are centred at -2, 0 and 2. A page whose ID is outside 0 to
		// PageNumber-1 is not moved.
		containerSize.y = height*PageNumber;
		BoxCollider contentContainer= transform.FindChild("contentcontainer").GetComponent<BoxCollider>();
		contentContainer.size = containerSize;

		float offsetY = -contentContainer.size.y/2;

		PageControl[] pages = GetComponentsInChildren<PageControl>(); 
		for (int i=0;i<PageNumber;i++) {
			foreach (PageControl page in pages) {
				if (i==page.ID) {
					page.transform.localPosition = new Vector3(0,offsetY+(i+0.5f)*height,0);
				}
			}
		}


	}

	public void PlaySound(string name) {
		// Sources are looked up on each call, so ones added under this object later are found too.
		AudioSource[] audioSources = GetComponentsInChildren<AudioSource>();
		foreach(AudioSource source in audioSources) {
			if (source.name==name) {
				source.Play();
			}
		}
	}

	public int GetPageNumber() {
		return PageNumber;
	}
}
