using UnityEngine;

/// <summary>
/// Strawberry ingredient using only IngredientBase behaviour.
/// </summary>
public class Strawberry : IngredientBase {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
