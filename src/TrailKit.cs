using UnityEngine;

/// <summary>
/// Knife trail on the cutting board: while active, its children are shown and follow the pointer
/// as long as it is pressed, at distanceFromCamera in front of the camera.
/// </summary>
public class TrailKit : MonoBehaviour {

	public Camera trailCamera;
	public float distanceFromCamera = 1f;
	private bool active = false;

	void Update () {
		if(active && Input.GetMouseButton(0)) {
			Camera cam = trailCamera != null ? trailCamera : Camera.main;
			transform.position = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, distanceFromCamera));
		}
	}

	public void ActivateKit() {
		SetKitVisible(true);
	}

	public void DesactivateKit() {
		SetKitVisible(false);
	}

	private void SetKitVisible(bool b) {
		active = b;
		foreach(Transform child in transform) {
			child.gameObject.SetActive(b);
		}
	}
}
