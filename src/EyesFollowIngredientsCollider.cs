/*
 * When a maki ingredient enters this trigger and the current animal likes it (a score above 0),
 * the animal starts looking at it.
 */
using UnityEngine;

public class EyesFollowIngredientsCollider : MonoBehaviour 
{
	private RestaurantAnimal animal;

	private void Start()
	{
		animal = AnimalManager.GetAnimal();
	}

	private void OnTriggerEnter(Collider collider)
	{
		if(collider.GetComponent<IngredientForMaki>())
		{
			if(animal.CheckIfAnimalLike(collider.GetComponent<IngredientForMaki>().ingredientType) > 0)
			{
				animal.StartLookAtTarget(collider.transform);
		
			}
		}
	}
}
