using UnityEngine;

/// <summary>
/// Zucchini ingredient using only IngredientBase behaviour.
/// </summary>
public class Zuchinni : IngredientBase {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
