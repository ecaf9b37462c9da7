using UnityEngine;

/// <summary>
/// Orange ingredient using only IngredientBase behaviour.
/// </summary>
public class Orange : IngredientBase {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
