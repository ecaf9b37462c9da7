using UnityEngine;

/// <summary>
/// Switches the trigger that marks the pot as a drop target.
/// </summary>
public class BuyongOnPotCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ActivateCollider() {
		collider.enabled = true;
	}

	public void DeactivateCollider() {
		collider.enabled = false;
	}
}
