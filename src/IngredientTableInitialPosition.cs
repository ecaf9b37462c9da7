using UnityEngine;

/// <summary>
/// Numbered spot on the kitchen table (ids run from 0) where an ingredient pops out of the panda's
/// container; each spot has its plate for the ingredient once processed.
/// </summary>
public class IngredientTableInitialPosition : MonoBehaviour
{
	public int id;
	public PlateOnTable plate;
	private IngredientBase ingredientOnTable;

	/// <summary>
	/// An ingredient that was taken into the final dish without being detached no longer counts.
	/// </summary>
	public bool IsEmpty()
	{
		return ingredientOnTable == null || ingredientOnTable.transform.parent != transform;
	}

	public void PlaceIngredientOnTable(IngredientBase ingredient)
	{
		ingredientOnTable = ingredient;
		ingredient.SetPlateOnTable(plate);
		ingredient.transform.parent = transform;
		MoveBackIngredientOnTable();
	}

	public void DetachIngredientFromTable(IngredientBase ingredient)
	{
		ingredient.transform.parent = null;
		ingredientOnTable = null;
	}

	public void MoveBackIngredientOnTable()
	{
		iTween.MoveTo(ingredientOnTable.gameObject, iTween.Hash("position", transform.position, "time", 0.5f,
			"easetype", iTween.EaseType.easeOutCubic));
	}
}
