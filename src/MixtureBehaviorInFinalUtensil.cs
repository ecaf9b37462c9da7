using UnityEngine;

/// <summary>
/// Static entry points for a mixture in a final utensil (soup pot, wok): the root is set up as in
/// MixtureBehaviorInUtensil and the pieces are handled by the mixture's state model.
/// </summary>
public class MixtureBehaviorInFinalUtensil
{
	public static void PrepareSoupBoiledIngredient(MixtureIngredient ingredient)
	{
		ingredient.transform.parent = null;
		ingredient.transform.localScale = ingredient.mixtureStateModel.sizeInFinalPot;
		ingredient.collider.enabled = false;
		ingredient.mixtureStateModel.PrepareSoupBoiledIngredient();
	}

	/// <summary>
	/// Like a standard ingredient, the mixture gets an IngredientInWokControl on its root.
	/// </summary>
	public static void PutIngredientInTheWok(MixtureIngredient ingredient)
	{
		ingredient.ResetIngredientComponents();
		ingredient.GetComponent<Drag3d>().enabled = false;
		ingredient.collider.enabled = false;
		ingredient.transform.parent = null;
		ingredient.transform.localScale = ingredient.mixtureStateModel.sizeInWok;
		ingredient.gameObject.AddComponent<IngredientInWokControl>();
		ingredient.mixtureStateModel.PutIngredientInTheWok();
	}

	public static void PutIngredientInWokDish(MixtureIngredient ingredient, DishBase wokDish)
	{
		ingredient.mixtureStateModel.PutIngredientInWokDish(wokDish);
	}

	public static void WokSimulateCook(MixtureIngredient ingredient)
	{
		ingredient.mixtureStateModel.WokSimulateCook();
	}
}
