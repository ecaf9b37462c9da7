using UnityEngine;

/// <summary>
/// The frying pan body: its animation is the toss that HandleControl plays, and its colliders hold
/// the frying pieces while the pan is in use.
/// </summary>
public class PanControl : MonoBehaviour {

	public void EnableColliders(bool b) {
		foreach(Collider panCollider in GetComponentsInChildren<Collider>()) {
			panCollider.enabled = b;
		}
	}
}
