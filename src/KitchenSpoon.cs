using UnityEngine;

/// <summary>
/// Spoon the panda takes in hand in the kitchen; hidden until ShowSpoon.
/// </summary>
public class KitchenSpoon : MonoBehaviour {

	void Start () {
		SetVisible(false);
	}

	public void ShowSpoon() {
		SetVisible(true);
	}

	private void SetVisible(bool b) {
		foreach(Renderer rend in GetComponentsInChildren<Renderer>()) {
			rend.enabled = b;
		}
	}
}
