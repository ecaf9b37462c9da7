using UnityEngine;

/// <summary>
/// Red pepper ingredient using only IngredientBase behaviour.
/// </summary>
public class RedPepper : IngredientBase {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
