using UnityEngine;

/// <summary>
/// Steam over a plate on the kitchen table when a hot ingredient (fried, baked or boiled) is put
/// in it.
/// </summary>
public class IngredientSteamController : MonoBehaviour
{
	public void OnIngredientToPlate(IngredientBase ingredient, Utensil utensil)
	{
		bool hot = utensil is FryingPanUtensil || utensil is OvenUtensil || utensil is BoilingPotUtensil;
		ParticleSystem steam = GetComponentInChildren<ParticleSystem>();
		if (hot && steam != null)
		{
			steam.transform.position = ingredient.transform.position;
			steam.Play();
		}
	}
}
