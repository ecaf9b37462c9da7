/*
 * Raises the vinegar level of the salad bowl's ingredients each time this condiment lands in the
 * dish. Initialize must be called after the component is added; it stores the duration, subscribes
 * to the condiment event and takes the bowl's ingredient list.
 */
using UnityEngine;
using System.Collections.Generic;

public class VinegarBehaviour : MonoBehaviour
{
	private  List<IngredientBase> ingredients;
	float duration;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void Initialize(float duration){
		this.duration = duration;
		GetComponent<ICondiment>().OnCondimentInDish += OnCondimentInDish;
		SaladFinalUtensil saladFinal = FinalScene.GetFinalScene().GetFinalUtensil() as SaladFinalUtensil;
		ingredients = saladFinal.GetIngredientsInSaladBowl();

	}

	void OnCondimentInDish(ICondiment condiment){
			ChangeVinegarLevel ();
	}

	private void ChangeVinegarLevel(){

		foreach (var item in ingredients) {
			float vinegarLevel = item.GetComponent<IngredientControlInSalad>().GetFinalVinegarLevel();

			if(!item.GetComponent<IngredientControlInSalad>().GetIfStartChangeVinegarLevel()){ //first time user use vinegar
				item.GetComponent<IngredientControlInSalad>().StartChangeVinegarLevel(true, duration);
			}

			// The cap is checked before adding, so a level of 0.75 reaches 0.85 and then stays
			// there.
			if(vinegarLevel < 0.8f){
				item.GetComponent<IngredientControlInSalad>().SetFinalVinegarLevel(vinegarLevel + 0.1f);
			}
		}
	}
}
