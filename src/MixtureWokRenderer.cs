using UnityEngine;

/// <summary>
/// Marker component that MixtureWok locates with GetComponentInChildren.
/// </summary>
public class MixtureWokRenderer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
