using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The ingredients taken out of the fridge for the dish being made, from the container to the
/// kitchen table; an ingredient leaves the list when it goes into the final dish.
/// </summary>
public class IngredientsHelper
{
	private static List<IngredientBase> ingredients = new List<IngredientBase>();

	/// <summary>
	/// The list itself, not a copy: callers see later additions and removals.
	/// </summary>
	public static List<IngredientBase> GetIngredients()
	{
		return ingredients;
	}

	public static void AddIngredient(IngredientBase ingredient)
	{
		// Ingredients of a kitchen left before they reached the dish went with its level.
		ingredients.RemoveAll(item => item == null);
		if (!ingredients.Contains(ingredient))
		{
			ingredients.Add(ingredient);
		}
	}

	public static void RemoveIngredient(IngredientBase ingredient)
	{
		ingredients.Remove(ingredient);
	}

	/// <summary>
	/// Lets the ingredients in the kitchen be dragged again (Drag3d starts a drag only while
	/// enabled).
	/// </summary>
	public static void ActivateIngredientInKitchenDrag()
	{
		SetKitchenDrag(true);
	}

	/// <summary>
	/// While a utensil or the final scene is in use, no other ingredient can be picked up.
	/// </summary>
	public static void DesactivateIngredientInKitchenDrag()
	{
		SetKitchenDrag(false);
	}

	private static void SetKitchenDrag(bool b)
	{
		foreach (IngredientBase ingredient in ingredients)
		{
			if (ingredient != null && ingredient.GetComponent<Drag3d>() != null)
			{
				ingredient.GetComponent<Drag3d>().enabled = b;
			}
		}
	}
}
