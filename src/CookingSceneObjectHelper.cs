/*
 * Holds inspector references to the cooking scene's objects and exposes them through one static
 * instance, so other scripts can reach them without searching. Awake keeps the first instance and
 * destroys the game object of any later one. OnDestroy clears the static field only when the kept
 * instance goes away. GetInstance returns null before the first Awake and after that instance is
 * destroyed.
 */
using UnityEngine;

public class CookingSceneObjectHelper : MonoBehaviour {
	public GratterMotion gratterMotion;
	public CuttingBoardUtensil cuttingBoardScene;
	public GratterPosition gratterPosition;
	public IngredientListenerInCookingScene ingredientListener;
	public IngredientLabelManager ingredientLabelManager;
	public CuttingEffectManager cuttingEffectManager;
	public IngredientDraggingPlaneInKitchen ingredientDraggingPlaneInKitchen;
	public BoilingPotUtensil cookingPotScene;
	public GameObject IngredientYMinPositionInMixer;
	public FryingPanUtensil fryingPanScene;
	public GameObject bubbleModel;
	public PandaControllerInKitchenScene pandaController;
	
	/// <summary>
	/// Public as well as returned by GetInstance; both give the same reference.
	/// </summary>
	public static CookingSceneObjectHelper cookingSceneObjectHelper;
	
	private void Awake()
    {
		// The first helper to wake becomes the instance. A later one does not replace it.
		if (cookingSceneObjectHelper == null) 
        {
			cookingSceneObjectHelper = this;    
		} 
        else 
        {
			// Destroys the whole game object of the duplicate, not only this component.
			Destroy(gameObject);	
		}
	}
	
	private void OnDestroy()
    {
		// Only the instance in use clears the static field; a destroyed duplicate leaves it.
		if (cookingSceneObjectHelper == this)
		{
			cookingSceneObjectHelper = null;
		}
	}
	
	public static CookingSceneObjectHelper GetInstance()
	{
		return cookingSceneObjectHelper;
	}
	
	public GratterMotion GetGratterMotion()
	{
		return gratterMotion;
	}
	
	public CuttingBoardUtensil GetCuttingBoardScene()
	{
		return cuttingBoardScene;
	}
	
	public GratterPosition GetGratterPosition()
	{
		return gratterPosition;
	}
	
	public IngredientListenerInCookingScene GetIngredientListenerInCookingScene()
	{
		return ingredientListener;
	}
	
	public IngredientLabelManager GetIngredientLabelManager()
	{
		return ingredientLabelManager;
	}
	
	public CuttingEffectManager GetCuttingEffectManager()
	{
		return cuttingEffectManager;
	}
	
	public IngredientDraggingPlaneInKitchen GetIngredientDraggingPlaneInKitchen()
	{
		return ingredientDraggingPlaneInKitchen;
	}
	
	public BoilingPotUtensil GetCookingPotScene()
	{
		return cookingPotScene;
	}

	public GameObject GetIngredientYMinPositionInMixer()
	{
		return IngredientYMinPositionInMixer;
	}

	public FryingPanUtensil GetFryingPanScene()
	{
		return fryingPanScene;
	}
	
	public GameObject GetBubbleModel()
	{
		return bubbleModel;
	}
}
