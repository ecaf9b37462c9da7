using UnityEngine;

/// <summary>
/// Onion ingredient that switches to its out-of-fridge model on start.
/// </summary>
public class Onion : IngredientBase {

	// Use this for initialization
	void Start () {
		SwitchToOutFridgeModel();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
