using UnityEngine;

/// <summary>
/// The room an ingredient has in a utensil, plate or dish: GetIngredientScaleFactor gives the
/// factor that makes the ingredient's bounding box just fit in size (world units).
/// </summary>
public class FitInSpace : MonoBehaviour
{
	public Vector3 size = Vector3.one;

	/// <summary>
	/// The tightest axis decides, e.g. a box of 2 x 1 x 1 in a size of 1 x 1 x 1 gives 0.5.
	/// </summary>
	public float GetIngredientScaleFactor(IngredientBase ingredient)
	{
		Vector3 ingredientSize = ingredient.IngredientWorldBoundingBox().size;
		float factor = size.x / ingredientSize.x;
		factor = Mathf.Min(factor, size.y / ingredientSize.y);
		factor = Mathf.Min(factor, size.z / ingredientSize.z);
		return factor;
	}
}
