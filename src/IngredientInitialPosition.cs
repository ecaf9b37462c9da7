/*
 * Lays out the ingredients from the panda's container on the kitchen table one at a time, with a
 * pop sound for each, then reports back to the cooking scene. Each Invoke of PopOutIngredient
 * places the next ingredient on the empty table spot with the lowest id, using ingredientToPopOut
 * as a shared cursor. When the inactivity Counter fires, one ingredient is highlighted. The first
 * drag start of any table ingredient stops the counter, removes the drag and growing handlers from
 * all table ingredients, and ends the highlight.
 */
using UnityEngine;
using System.Collections.Generic;

public class IngredientInitialPosition : MonoBehaviour
{
	private List<IngredientTableInitialPosition> ingredientPositionList;
	private List<IngredientBase> ingredientsInContainer;
	/// <summary>
	/// Index of the next ingredient to place. It is reset to 0 after the last one, so a later
	/// layout starts over.
	/// </summary>
	private int ingredientToPopOut;
	/// <summary>
	/// The Counter on this object. Start subscribes to it and every other place unsubscribes, so
	/// the highlight happens at most once.
	/// </summary>
	private Counter inactivityCounter;
    private AudioSource[] audioSources;

	void Start ()
    {
        audioSources = GetComponentsInChildren<AudioSource>();
		ingredientPositionList = UnityObjectHelper.FindObjectsByTypeAsList<IngredientTableInitialPosition>();
        inactivityCounter = GetComponent<Counter>();
        inactivityCounter.OnCounterTrigger += OnCounterTrigger;		
	}

	private void OnDestroy()
    {
		if (ingredientsInContainer != null) 
        {
			ingredientsInContainer.Clear();
		}
		if (ingredientPositionList != null) {
			ingredientPositionList.Clear();
		}
	}

	public void PlaceIngredientOnKitchenTable() 
    {
		ingredientsInContainer = IngredientsHelper.GetIngredients();
		PutIngredientsOutOfContainer(ingredientsInContainer);
		PositionIngredientInThePlate(ingredientsInContainer);
		PopOutIngredientsOnTable();
	}
	
	private void PopOutIngredientsOnTable()
	{
		// Schedules one call per ingredient, 0.1 s apart: with three ingredients, at 0, 0.1 and
		// 0.2 s.
		for (int i = 0; i < ingredientsInContainer.Count; i++) 
        {
			Invoke("PopOutIngredient", i * 0.1f);
		}
	}

	private void PopOutIngredient()
	{
		PlaySound("popsound");				
		// Uses the cursor instead of a parameter because Invoke passes no arguments.
		PutIngredientOnFreeSpot(ingredientsInContainer[ingredientToPopOut]);
		ingredientToPopOut++;		
		if (ingredientToPopOut == ingredientsInContainer.Count) 
        {
			// The half-second wait before handing over starts only after the last ingredient is
			// placed.
			Invoke("OnIngredientsOnTable", 0.5f);
			ingredientToPopOut = 0;
		}
	}
	
	private void OnIngredientsOnTable() 
    {
		SetIngredientsComponentOnTable();
		ListenToIngredients();
		// Hands over to the cooking scene, which hides the container and registers the ingredients
		// for dragging.
		CookingScene cookingScene = SceneStepManager.GetSceneByType(SceneType.CookingScene) as CookingScene;
		cookingScene.OnIngredientOnKitchenTable();
	}
	
	public void ListenToIngredients() 
    {
		// Only ingredients currently sitting on a table spot get the handlers.
		foreach (IngredientTableInitialPosition ingredientPosition in ingredientPositionList) 
        {
			IngredientBase ingredient = ingredientPosition.GetComponentInChildren<IngredientBase>();
			if (ingredient != null) 
            {
				ingredient.OnIngredientDragStart += OnIngredientDragStart;
				ingredient.OnIngredientGrowing += OnIngredientGrowing;
			}
		}
	}

	private void OnIngredientGrowing(IngredientBase ingredient) 
    {
		PlaySound("growingsound");
	}
	
	public void SetIngredientsComponentOnTable() 
    {
		IngredientBase[] ingredients = GetComponentsInChildren<IngredientBase>();
		foreach (IngredientBase ingredient in ingredients) 
        {
			ingredient.SetIngredientsComponentOnTable();
		}
	}
	
	private void PutIngredientOnFreeSpot(IngredientBase ingredient) 
    {
		int i = 0;
		while (i < ingredientPositionList.Count) 
        {
			// Looks up spots by id 0, 1, 2, ... below the list count, so ids must cover that
			// range: Find returns null for a missing id. If no spot is empty, the ingredient is
			// not placed.
			IngredientTableInitialPosition ingredientTablePosition = ingredientPositionList.Find(obj => obj.id == i);
			if(ingredientTablePosition.IsEmpty()) 
            {
				ingredientTablePosition.PlaceIngredientOnTable(ingredient);
				break;
			}
			i++;
		}
	}
	
	private void PutIngredientsOutOfContainer(List<IngredientBase> ingredientsInContainer) 
    {
		IngredientContainer ingredientContainer = CookingSceneObjectHelper.GetInstance().pandaController.ingredientContainer;
		foreach (IngredientBase ingredient in ingredientsInContainer) 
        {
			ingredientContainer.PutIngredientOutsideOfContainer(ingredient);
		}
	}

	private void PositionIngredientInThePlate(List<IngredientBase> ingredientsInContainer) 
    {
		foreach (IngredientBase ingredient in ingredientsInContainer) 
        {
			ingredient.PositionIngredientInThePlate();
		}
	}

    public void ActivateInactivityCounter()
    {
        inactivityCounter.ActiveCounter();
    }

    /// <summary>
    /// One-shot: after the highlight, the counter is stopped and this handler is removed.
    /// </summary>
    private void OnCounterTrigger(Counter counter)
    {
        MakeAnIngredientHiglight();
        inactivityCounter.DesactiveCounter();
        inactivityCounter.OnCounterTrigger -= OnCounterTrigger;
    }

    private void MakeAnIngredientHiglight()
    {
        // Only the first spot in list order that holds an ingredient gets the highlight. The drag
        // and growing handlers are subscribed on that ingredient here too.
        foreach (IngredientTableInitialPosition ingredientPosition in ingredientPositionList)
        {
            IngredientBase ingredient = ingredientPosition.GetComponentInChildren<IngredientBase>();
            if (ingredient != null)
            {
                ingredient.OnIngredientDragStart += OnIngredientDragStart;
                ingredient.OnIngredientGrowing += OnIngredientGrowing;
                ingredient.StartHighlight();
                break;
            }
        }
    }

    /// <summary>
    /// Any drag ends the hint. The counter stops, and the handlers are removed from every table
    /// ingredient, so later drags and growth no longer reach this object. A running highlight is
    /// stopped.
    /// </summary>
    private void OnIngredientDragStart(IngredientBase anIngredient)
    {
        inactivityCounter.DesactiveCounter();
        inactivityCounter.OnCounterTrigger -= OnCounterTrigger;
        foreach (IngredientTableInitialPosition ingredientPosition in ingredientPositionList)
        {
            IngredientBase ingredient = ingredientPosition.GetComponentInChildren<IngredientBase>();
            if (ingredient != null)
            {
                ingredient.OnIngredientDragStart -= OnIngredientDragStart;
                ingredient.OnIngredientGrowing -= OnIngredientGrowing;
                if(ingredient.IsHighlighted())
                {
                    ingredient.StopHighlight() ;
                }
            }
        }
    }

    /// <summary>
    /// Plays every child audio source with the given name.
    /// </summary>
    public void PlaySound(string name) {
        foreach (AudioSource audioSource in audioSources) {
            if (audioSource.name == name) {
                audioSource.Play();
            }
        }
    }
}
