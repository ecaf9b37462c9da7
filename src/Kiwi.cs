using UnityEngine;

/// <summary>
/// Uses the base ingredient behaviour unchanged.
/// </summary>
public class Kiwi : IngredientBase {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
