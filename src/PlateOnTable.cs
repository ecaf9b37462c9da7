using UnityEngine;

/// <summary>
/// Plate on the kitchen table that belongs to one table spot: an ingredient that comes out of a
/// utensil is laid in it, and goes back to it when a drag from it ends nowhere.
/// </summary>
public class PlateOnTable : MonoBehaviour
{
	/// <summary>
	/// The ingredient settles in the plate (pieces solid, scaled to the plate's FitInSpace) and
	/// stays draggable on the kitchen plane.
	/// </summary>
	public void PutIngredientInPlate(IngredientBase ingredient)
	{
		ingredient.PrepareIngredientInPlate(GetComponentInChildren<FitInSpace>());
		ingredient.transform.position = transform.position;
		ingredient.transform.parent = transform;
		ingredient.GetComponent<Drag3d>().enabled = true;
	}

	public void MoveIngredientBackToPlate(IngredientBase ingredient)
	{
		iTween.MoveTo(ingredient.gameObject, iTween.Hash("position", transform.position, "time", 0.5f,
			"easetype", iTween.EaseType.easeOutCubic));
	}
}
