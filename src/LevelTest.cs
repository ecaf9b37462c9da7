/*
 * Rotates this object about its local Z axis like a lever as the pointer is dragged, turning
 * pointer movement between frames into a signed angle and optionally clamping the running total
 * between minAngle and maxAngle. A touch starts the drag, Update applies rotation each frame while
 * dragging, and StopDragging ends it.
 */
using UnityEngine;

[RequireComponent(typeof(UnityInputDetectorBehaviour))]
public class LevelTest : MonoBehaviour {

	public float minAngle;
	float currentAngle;
	bool dragging;
	Vector3 lastDragScreenPoint;
	public Camera RotateCamera;
	bool inAnimation;
	public bool limitAngle = true;
	public float maxAngle = 90.0f;

	// Use this for initialization
	void Start () {
		inAnimation = false;
	}
	
	public float GetPercentageRotated() {
		// Gives the fraction of the range covered: minAngle 0, maxAngle 90 and currentAngle 45
		// give 0.5.
		return (currentAngle-minAngle)/(maxAngle-minAngle);
	}


	// Update is called once per frame
	void Update () {

		if (dragging)
		{
			MoveIngredientsInFridge();
		}
	}

	void OnTouch(UnityInputDetectorTouch touch)
	{
		StartDraggingLever();
	}

	public void StopDragging()
	{
		dragging = false;
	}
	
	void EnableDragging() {
		collider.enabled = true;
		inAnimation = false;
	}
	
	void MoveIngredientsInFridge() {

		Vector3 currentObjectScreenPoint = transform.position;		
		Vector3 dragLocalDirection = lastDragScreenPoint - currentObjectScreenPoint;

		Vector3 inputScreenPoint = Input.mousePosition;
		inputScreenPoint.z = RotateCamera.WorldToScreenPoint(transform.FindChild("Sphere").position).z; 
		Vector3 currentInputPointOnTouchPlane = RotateCamera.ScreenToWorldPoint(inputScreenPoint);
		lastDragScreenPoint = currentInputPointOnTouchPlane;
		Vector3 dragSphereDirection = currentInputPointOnTouchPlane - currentObjectScreenPoint;

		dragLocalDirection.z = 0;
		dragSphereDirection.z = 0;
		dragLocalDirection.Normalize();
		dragSphereDirection.Normalize();
		// The angle lies between the directions from the object to the previous and the current
		// pointer points, flattened onto XY; a positive cross-product z, as when turning from +X
		// toward +Y, keeps it positive.
		float angle = Vector3.Angle(dragLocalDirection,dragSphereDirection);
		bool raightHand = Vector3.Cross(dragLocalDirection,dragSphereDirection).z > 0;
		angle = raightHand ? angle : -angle;


		// The clamp keeps currentAngle between the limits, and the applied rotation shrinks by what it cut.
		currentAngle += angle;
		// Example: maxAngle 90, currentAngle 85 and a step of 10 give 95, which is clamped to 90,
		// so only 5 degrees is applied.
		if (limitAngle) {
			float unlimited = currentAngle;
			currentAngle = Mathf.Min(currentAngle,maxAngle);
			currentAngle = Mathf.Max(currentAngle,minAngle);
			angle -= unlimited - currentAngle;
		}
		

		transform.localRotation = Quaternion.AngleAxis(angle, new Vector3(0, 0, 1))*transform.localRotation;
	}

	void StartDraggingLever()
	{
		if (!inAnimation) {

			// eulerAngles.z lies in 0 to 360, so with a negative minAngle a reading of 350 becomes
			// -10; if minAngle is negative and z is 0, currentAngle keeps its previous value.
			if (minAngle<0 && transform.rotation.eulerAngles.z>0) {
				currentAngle =-360+transform.rotation.eulerAngles.z;
			}
			else if (minAngle>=0){
				currentAngle = transform.localRotation.eulerAngles.z;
			}
			Vector3 inputScreenPoint = Input.mousePosition;
			inputScreenPoint.z = RotateCamera.WorldToScreenPoint(transform.FindChild("Sphere").position).z;
			lastDragScreenPoint = RotateCamera.ScreenToWorldPoint(inputScreenPoint);
			lastDragScreenPoint.z = transform.FindChild("Sphere").position.z;
			dragging = true;
		}
	}
	
}
