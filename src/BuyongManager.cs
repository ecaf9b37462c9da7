using UnityEngine;

/// <summary>
/// Turns the camera showing the cube table on and off.
/// </summary>
public class BuyongManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ActivateCamera() {
		GetComponentInChildren<Camera>().enabled = true;
	}

	public void DeactivateCamera() {
		GetComponentInChildren<Camera>().enabled = false;
	}
}
