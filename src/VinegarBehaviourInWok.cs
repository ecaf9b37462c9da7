/*
 * Added to the vinegar and soy-sauce condiments and subscribed by Initialize. Each pour into the
 * dish raises the vinegar level of every wok ingredient and plays the smoke burst and sound at
 * most once per second.
 */
using UnityEngine;
using System.Collections.Generic;

public class VinegarBehaviourInWok : MonoBehaviour {

	private float lastTime;
	private List<IngredientBase> ingredients;
	private float timeDelay = 1.0f;

	// Use this for initialization
	void Start () {
		
	}
	// Update is called once per frame
	void Update () {
	
	}
	private void OnCondimentInDish(ICondiment condiment){
		ChangeVinegarLevel();
		if(Time.time > lastTime + timeDelay){
			FinalScene.GetFinalScene().transform.FindChild("WokFinalUtensil/wok/BigSmokeBurst").particleSystem.Play();

			FinalScene.GetFinalScene().GetComponentInChildren<SoundsContainerInWok>().PlayAudio("ItemInWokSoundContainer");

			lastTime = Time.time;
		}
	}
	public void Initialize(){
		WokFinalUtensil wokFinalScene = (FinalScene.GetFinalScene().GetFinalUtensil()) as WokFinalUtensil;
		ingredients = wokFinalScene.GetIngredientInUse();
		GetComponent<ICondiment>().OnCondimentInDish += OnCondimentInDish;
	}
	private void ChangeVinegarLevel(){
		foreach(IngredientBase ingredient in ingredients){
			float pastLevel = ingredient.GetVinegarLevel();
			// Levels below 0.8 rise by 0.1, so 0.75 becomes 0.85 and then stops rising.
			if(pastLevel < 0.8f){
				ingredient.SetVinegarLevel(pastLevel + 0.1f);
			}
		}
	}
}
