using UnityEngine;

/// <summary>
/// Mushroom ingredient using only IngredientBase behaviour.
/// </summary>
public class Mushroom : IngredientBase {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
