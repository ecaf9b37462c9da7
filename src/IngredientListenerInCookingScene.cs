/*
 * Follows an ingredient while it is dragged and decides, on release, where it goes. Each frame it
 * raycasts from the pointer to find the nearest utensil or final utensil. While hovering, it plays
 * or stops the utensil's animation and raises events that say whether the ingredient may use the
 * target. On release it starts the utensil, adds the ingredient to the final dish, or sends it
 * back to its table spot or plate, then clears the hover state. Each drag start also plays a hint
 * animation on a random utensil, until an ingredient has been put into a utensil once.
 */
using System.Collections.Generic;
using UnityEngine;

public class IngredientListenerInCookingScene : MonoBehaviour
{
	public CookingScene cookingScene;
	public delegate void IngredientListenerHandler();
	public event IngredientListenerHandler OnIngredientDragEnd;
	public event IngredientListenerHandler OnIngredientOutOfCollider;
	
	public delegate void IngredientListenerUtensilHandler(IngredientBase ingredient,Utensil utensil,bool isIngredientAllowedToUse);
	public event IngredientListenerUtensilHandler OnIngredientOnUtensilCollider;
	
	public delegate void IngredientListenerFinalUtensilHandler(IngredientBase ingredient,FinalUtensil utensil,bool isIngredientAllowedToUse);
	public event IngredientListenerFinalUtensilHandler OnIngredientOnFinalUtensilCollider;
	
	private bool draggingIngredient;
	/// <summary>
	/// Holds the result of the latest raycast.
	/// </summary>
	private MonoBehaviour closestCollidedUtensilOrFinalScene;

	private IngredientBase draggedIngredient;
	private Utensil currentUtensilUsed;
	/// <summary>
	/// At most one of currentUtensilOver and currentFinalSceneOver is non-null: each OverNew method
	/// clears the other one.
	/// </summary>
	private Utensil currentUtensilOver;
	private FinalUtensil currentFinalSceneOver;
	/// <summary>
	/// Becomes true after the first ingredient enters a utensil and is never reset here, which ends
	/// the random hint animations.
	/// </summary>
	private bool canPlayUtensilForDemo;
	
	void Start () 
    {
	}
	
	void Update () 
    {
		if (draggingIngredient) 
        {
			CheckIngredientUtensilCollision();	
		}
	}
	
	public void AddIngredientToListenTo(IngredientBase ingredient)
	{
		ingredient.OnIngredientDragStart += OnIngredientDragStart;	
		ingredient.OnIngredientRelease += OnIngredientRelease;
	}


	private void OnIngredientDragStart(IngredientBase anIngredient)
	{
		// Stops any iTween still moving the ingredient before the drag takes over.
		iTween.Stop(anIngredient.gameObject);
		anIngredient.GetComponent<Drag3d>().offscreenPrevention = true;
		draggingIngredient = true;
		draggedIngredient = anIngredient;
		if (!canPlayUtensilForDemo) 
        {
			RandomlyMakeUtensilMove();
		}	
	}

	private void RandomlyMakeUtensilMove()
	{		
		// Picks one of the utensils found in the scene at random and plays its hint animation.
		Utensil[] utensils = UnityObjectHelper.FindObjectsByType<Utensil>();
		List<Utensil> listOfUtensils = new List<Utensil>(utensils);
		int randomIndex = Mathf2.BetterRandomInt(0, listOfUtensils.Count-1);
		listOfUtensils[randomIndex].PlayHintAnimation();
	}



	/// <summary>
	/// Priority on release: first a free utensil that accepts the ingredient, then a final utensil
	/// that accepts it, otherwise back to the table. The ingredient is detached from its spot
	/// before StartUtensil, because StartUtensil unparents it and the detach step reads the parent.
	/// </summary>
	private void OnIngredientRelease(IngredientBase anIngredient)
	{
		draggingIngredient = false;	
		if (currentUtensilOver != null
		    && currentUtensilOver.IsFree() 
		    && IngredientAllowedToUseUtensil(anIngredient, currentUtensilOver)) 
        {
			canPlayUtensilForDemo = true;	
			DetachIngredientFromTable();
			StartUtensil();				
		}
		
		else if (currentFinalSceneOver != null 
		         && IngredientAllowedToUseFinalScene(anIngredient, currentFinalSceneOver)) 
        {
			AddIngredientInFinalScene();	
		}
		
		else 
        {
			PutBackIngredientOnTable();	
		}
		
		// Cleared after handling so the next drag starts with no stale target. draggedIngredient
		// is cleared last because the branches above read it.
		currentUtensilOver = null;
		currentFinalSceneOver = null;
		draggedIngredient = null;	
		if (OnIngredientDragEnd != null) 
        {			
			OnIngredientDragEnd();
		}		
	}
	
	private bool IngredientAllowedToUseUtensil(IngredientBase anIngredient, Utensil anUtensil)
	{
		return anIngredient.AllowToUseUtensil(anUtensil);
	}
	
	private bool IngredientAllowedToUseFinalScene(IngredientBase anIngredient, FinalUtensil aFinalScene) 
    {
		return anIngredient.AllowToUseFinalScene(aFinalScene);
	}

	private void StartUtensil() 
    {
		cookingScene.StartUtensil(currentUtensilOver, draggedIngredient);		
	}
	
	private void AddIngredientInFinalScene() 
    {

		draggedIngredient.SwitchToOutFridgeModel();
		cookingScene.AddIngredientInFinalScene(currentFinalSceneOver, draggedIngredient);			
	}
	
	private void DetachIngredientFromTable() 
    {
		if (IngredientParentIsOnInitialPosition()) 
        {
			draggedIngredient.transform.parent.GetComponent<IngredientTableInitialPosition>().DetachIngredientFromTable(draggedIngredient);
		}
	}

	/// <summary>
	/// True only when the ingredient's parent carries an IngredientTableInitialPosition, meaning it
	/// still sits on its table spot.
	/// </summary>
	private bool IngredientParentIsOnInitialPosition() 
    {
		Transform ingredientParent = draggedIngredient.transform.parent;
		if (ingredientParent != null 
		    && ingredientParent.GetComponent<IngredientTableInitialPosition>() != null) 
        {
			return true;	
		}
		return false;
	}

	/// <summary>
	/// An ingredient still on its table spot moves back there; any other ingredient is returned to
	/// its plate on the table.
	/// </summary>
	private void PutBackIngredientOnTable() 
    {
		if (IngredientParentIsOnInitialPosition()) 
        {
			draggedIngredient.transform.parent.GetComponent<IngredientTableInitialPosition>().MoveBackIngredientOnTable();
		}
		else 
        {			
			draggedIngredient.GetPlateOnTable().MoveIngredientBackToPlate(draggedIngredient);
		}
	}
	
	/// <summary>
	/// Acts only when the target changes. Over a new utensil, the old utensil's animation stops
	/// first. Entering a final utensil stops any utensil animation. Leaving all targets raises
	/// OnIngredientOutOfCollider once and clears both fields. Staying over the same utensil does
	/// nothing.
	/// </summary>
	private void CheckIngredientUtensilCollision()
	{
		Utensil collidedUtensil = null;
		FinalUtensil finalScene = null;
		closestCollidedUtensilOrFinalScene = GetClosestCollidedUtensilOrFinalScene();		
		if (closestCollidedUtensilOrFinalScene is Utensil) 
        {
			collidedUtensil = closestCollidedUtensilOrFinalScene as Utensil;
		} 

		else if (closestCollidedUtensilOrFinalScene is FinalUtensil) 
        {
			finalScene	= closestCollidedUtensilOrFinalScene as FinalUtensil;		
		}		
		
		if (collidedUtensil != null) 
        {			
			if (currentUtensilOver != collidedUtensil) 
            {
				if (currentUtensilOver != null) 
                {
					currentUtensilOver.StopUtensilAnimation();	
				}
				
				OverNewUtensilCollider(collidedUtensil);
			}			
		} 
		
		else if (finalScene != null) 
        {

			if (currentUtensilOver != null) 
            {
				currentUtensilOver.StopUtensilAnimation();
			}
			if (currentFinalSceneOver != finalScene) {
				OverNewFinalSceneCollider(finalScene);
			}
			
		} 
        else if (currentUtensilOver != null || currentFinalSceneOver != null) 
        {
			if (OnIngredientOutOfCollider != null) 
            {
				OnIngredientOutOfCollider();			
			}
			if (currentUtensilOver != null) 
            {				
				currentUtensilOver.StopUtensilAnimation();
			}
			
			currentUtensilOver = null;	
			currentFinalSceneOver = null;
			
		}
	}

	private MonoBehaviour GetClosestCollidedUtensilOrFinalScene() 
    {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit[] hits;
		// Only colliders on the unityinputreceiver layer within 50 units count. RaycastAll does
		// not order its hits, so they are sorted by distance.
		hits = Physics.RaycastAll(ray, 50f, 1 << LayerMask.NameToLayer("unityinputreceiver"));
				
		List<RaycastHit> hitsList = new List<RaycastHit>(hits);
		hitsList.Sort(SortHits);
		
		foreach (RaycastHit hit in hitsList) 
        {			
			// A Utensil on the hit transform takes precedence over a FinalUtensil on the same
			// transform. The nearest hit carrying either one is returned, or null if none does.
			MonoBehaviour scanObject = hit.transform.GetComponent<Utensil>(); 
			if (scanObject == null) 
            {
				scanObject = hit.transform.GetComponent<FinalUtensil>();
			}
			
			if (scanObject != null) 
            {
				return scanObject;
			}
		}
		return null;
	}

	/// <summary>
	/// Orders hits by ascending distance for List.Sort.
	/// </summary>
	private int SortHits(RaycastHit a, RaycastHit b) 
    {
		if (a.distance < b.distance) 
        {
			return -1;
		} else if(a.distance == b.distance) 
        {
			return 0;
		} 
        else
        {
			return 1;
		}
	}

	private void OverNewUtensilCollider(Utensil anUtensil)
	{
		currentUtensilOver = anUtensil;
		currentFinalSceneOver = null;
		
		bool isIngredientAllowedToUse = IngredientAllowedToUseUtensil(draggedIngredient, anUtensil);		
		if (OnIngredientOnUtensilCollider != null) {
			OnIngredientOnUtensilCollider(draggedIngredient, currentUtensilOver, isIngredientAllowedToUse);			
		}
		
		// The event fires in every case with the permission flag, but the animation plays only
		// when the utensil is free and accepts the ingredient.
		if (currentUtensilOver.IsFree() && isIngredientAllowedToUse) 
        {
			currentUtensilOver.PlayUtensilAnimation();
		}
	}
	
	
	
	private void OverNewFinalSceneCollider(FinalUtensil anFinalScene) 
    {
		
		currentUtensilOver = null;
		currentFinalSceneOver = anFinalScene;
		
		bool isIngredientAllowedToUse = IngredientAllowedToUseFinalScene(draggedIngredient, anFinalScene);
		
		if (OnIngredientOnFinalUtensilCollider != null) 
        {			
			OnIngredientOnFinalUtensilCollider(draggedIngredient, currentFinalSceneOver, isIngredientAllowedToUse);
		}	
	}
}
