/*
 * Enables or disables, all at once, the colliders found under the board, leaving any collider on
 * the board's own GameObject untouched in both directions.
 */
using UnityEngine;

public class Board : MonoBehaviour {

	public void ActivateLimitCollider() {
		Collider[] colliders = GetComponentsInChildren<Collider>();
		foreach(Collider collide in colliders) {
			if(collide.gameObject != this.gameObject) {
				collide.enabled = true;
			}
		}
	}

	public void DesactivateLimitCollider() {
		Collider[] colliders = GetComponentsInChildren<Collider>();
		foreach(Collider collide in colliders) {
			if(collide.gameObject != this.gameObject) {
				collide.enabled = false;
			}
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

}
