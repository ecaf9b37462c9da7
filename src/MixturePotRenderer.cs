using UnityEngine;

/// <summary>
/// Marker component that MixturePot locates with GetComponentInChildren.
/// </summary>
public class MixturePotRenderer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
