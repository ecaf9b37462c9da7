using UnityEngine;

/// <summary>
/// Tomato ingredient using only IngredientBase behaviour.
/// </summary>
public class Tomato : IngredientBase {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
