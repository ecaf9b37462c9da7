using UnityEngine;

/// <summary>
/// This is the default shape that MixtureIngredient starts in, and it adds no behaviour of its own.
/// </summary>
public class MixtureBall : IMixtureStateModel {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
