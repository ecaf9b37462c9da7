/*
 * Turns on or off every collider on this object and its children, fetching them again on each
 * call.
 */
using UnityEngine;

public class OvenFenceCollider : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void ActivateColliders()
	{
		Collider [] boxColliders = GetComponentsInChildren<Collider>();
		
		foreach(Collider boxCollider in boxColliders)
		{
			boxCollider.enabled = true;
		}
	}

	public void DesactivateColliders()
	{
		Collider [] boxColliders = GetComponentsInChildren<Collider>();
		
		foreach(Collider boxCollider in boxColliders)
		{
			boxCollider.enabled = false;
		}
	}
}
