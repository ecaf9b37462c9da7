/*
 * Holds the fridge scene's shared references behind a static instance. The first object to run
 * Awake claims the instance and clears it when destroyed, so GetInstance returns null before that
 * Awake and after that object is gone.
 */
using UnityEngine;

public class FridgeSceneObjectHelper : MonoBehaviour {

	private static FridgeSceneObjectHelper instance;

	// cache here all the input for fridgeScene
	public Collider animalLookAtMousePlane;
	public Transform lookAtPosition;
	public Transform lookAtPanda;
	public Transform lookAtKitchen;
	public GameObject animalPosition;
	public Transform shelfPosition;
	
	public NewIngredientVerticalControler ingredientVerticalController;
	public PagedSwipeContainer pagedeSwipeContainer;
	
	public PandaControllerInKitchenScene pandaController;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
	}

	void OnDestroy () {
		if (instance == this) {
			instance = null;
		}
	}

	public static FridgeSceneObjectHelper GetInstance(){
		return instance;
	}
}
