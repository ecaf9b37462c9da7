using UnityEngine;

/// <summary>
/// Vertical swipe list: the child "contentcontainer" follows the pointer while swiping and, when the
/// swipe stops, rolls back inside this object's collider if it was dragged past an end. Items in the
/// list are seen through overrideCamera.
/// </summary>
public class SwipeContainer : MonoBehaviour {

	public Camera overrideCamera;
	public float rollTime = 0.5f;
	private Transform container;
	private bool swiping = false;
	private Vector3 lastWorldPointer;

	void Start () {
		container = transform.Find("contentcontainer");
		GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
	}

	void Update () {
		if(!swiping) {
			return;
		}
		if(!Input.GetMouseButton(0)) {
			StopSwiping(false);
			return;
		}
		Vector3 worldPointer = GetWorldPointer();
		container.position += new Vector3(0f, worldPointer.y - lastWorldPointer.y, 0f);
		lastWorldPointer = worldPointer;
	}

	private void OnTouch(UnityInputDetectorTouch touch) {
		iTween.Stop(container.gameObject);
		swiping = true;
		lastWorldPointer = GetWorldPointer();
	}

	/// <summary>
	/// Ends the swipe; with doRollOut the content rolls back to its top, otherwise only when it is
	/// out of bounds.
	/// </summary>
	public void StopSwiping(bool doRollOut) {
		swiping = false;
		Bounds box = collider.bounds;
		Bounds content = container.collider.bounds;
		float correction = 0f;
		if(doRollOut || content.max.y < box.max.y) {
			correction = box.max.y - content.max.y;
		} else if(content.min.y > box.min.y) {
			correction = box.min.y - content.min.y;
		}
		if(correction != 0f) {
			iTween.MoveTo(container.gameObject, iTween.Hash("position", container.position + new Vector3(0f, correction, 0f),
				"time", rollTime, "easetype", iTween.EaseType.easeOutCubic));
		}
	}

	private Vector3 GetWorldPointer() {
		Camera cam = overrideCamera != null ? overrideCamera : Camera.main;
		Vector3 screen = cam.WorldToScreenPoint(container.position);
		return cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screen.z));
	}
}
