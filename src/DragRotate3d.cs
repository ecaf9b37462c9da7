using UnityEngine;

/// <summary>
/// Turns this object about its axis (world up by default) as the pointer is dragged around it,
/// like a spoon stirring the soup. GetSpeed is the signed turning speed in radians per second,
/// zero when the pointer rests or is released.
/// </summary>
public class DragRotate3d : MonoBehaviour {

	public Vector3 axis = Vector3.up;
	public Camera overrideCamera;
	private bool dragging = false;
	private float lastAngle;
	private float speed = 0f;

	void Start () {
		GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
	}

	void Update () {
		if(!dragging) {
			return;
		}
		if(!Input.GetMouseButton(0)) {
			dragging = false;
			speed = 0f;
			return;
		}
		float angle;
		if(GetPointerAngle(out angle)) {
			float delta = Mathf.DeltaAngle(lastAngle, angle);
			transform.Rotate(axis, delta, Space.World);
			speed = Time.deltaTime > 0f ? delta * Mathf.Deg2Rad / Time.deltaTime : 0f;
			lastAngle = angle;
		}
	}

	private void OnTouch(UnityInputDetectorTouch touch) {
		if(GetPointerAngle(out lastAngle)) {
			dragging = true;
			speed = 0f;
		}
	}

	/// <summary>
	/// Angle in degrees of the pointer around the axis, on the plane through this object normal to
	/// the axis.
	/// </summary>
	private bool GetPointerAngle(out float angle) {
		angle = 0f;
		Camera cam = overrideCamera != null ? overrideCamera : Camera.main;
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		Plane plane = new Plane(axis, transform.position);
		float distance;
		if(!plane.Raycast(ray, out distance)) {
			return false;
		}
		Vector3 offset = ray.GetPoint(distance) - transform.position;
		Vector3 reference = Vector3.Cross(axis, Vector3.right);
		if(reference.sqrMagnitude < 0.0001f) {
			reference = Vector3.Cross(axis, Vector3.forward);
		}
		Vector3 side = Vector3.Cross(axis, reference);
		angle = Mathf.Atan2(Vector3.Dot(offset, side), Vector3.Dot(offset, reference)) * Mathf.Rad2Deg;
		return true;
	}

	public float GetSpeed() {
		return speed;
	}
}
