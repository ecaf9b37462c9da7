/*
 * Runs step two, laying ingredients on the roll. InitializeStep moves the camera, slides the
 * conveyor in and registers each ingredient with the drag bounds limiter. FinishStep freezes the
 * ingredients, slides the conveyor out and has the sushi remove their drag components. The
 * ingredient list is gathered once in Awake, so only ingredients present then are registered or
 * frozen.
 */
using UnityEngine;

public class Step2 : MonoBehaviour {

    [SerializeField]
    private Sushi sushi;
    [SerializeField]
    private SushiScene sushiScene;
    [SerializeField]
    private Camera PutIngredientsCamera;

    private Conveyor conveyorControll;
    private IngredientForMaki[] ingredients;
	private BoundsLimitsForDrag3d dragLimit;

    void Awake()
    {
        conveyorControll = GetComponentInChildren<Conveyor>();
        ingredients = GetComponentsInChildren<IngredientForMaki>();
		dragLimit = GetComponentInChildren<BoundsLimitsForDrag3d>();
    }

    #region API
    public void InitializeStep()
    {
        sushiScene.MoveCameraTo(PutIngredientsCamera, gameObject, "PutIngredientsCameraDone");
        conveyorControll.SlideIn();
		//add drag limits for the objects
		foreach(IngredientForMaki ingredient in ingredients){
			dragLimit.AddListenerForGameObject(ingredient.gameObject);
		}
    }

    public void FinishStep()
    {
        FreezeIngredients();
        conveyorControll.SlideOut();
        sushi.DisableIngredientsDrag();
    }
    #endregion

    void FreezeIngredients()
    {
        foreach (IngredientForMaki ingredient in ingredients)
        {
            ingredient.FreezeIngredient();
        }
    }

}
