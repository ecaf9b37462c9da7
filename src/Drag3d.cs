/*
 * Drags the object across a plane under the pointer. A touch from finger 0 on the object starts
 * the drag, and releasing that finger anywhere ends it. While dragging, Update projects the
 * pointer onto the plane each frame, adds the grab offset, and moves the object there. With a
 * Rigidbody it also sets a clamped velocity, and it can keep the object inside the viewport.
 * OnDragStart, OnDrag and OnDragEnd are raised around these steps.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UnityInputDetectorBehaviour))]
public class Drag3d : MonoBehaviour {
	public delegate void DragHandler( Drag3d Drag3d );

	public event DragHandler OnDrag;
	public event DragHandler OnDragStart;
	public event DragHandler OnDragEnd;


	bool dragging;
	Vector3 offset;
	private List<GameObject> listeners;

	public Camera overrideCamera;
	public Vector3 pointIn;
	public Vector3 normal;
	public bool putObjectOnPlane;
	private Plane plane;


	public bool useOffset = true;
	public bool offscreenPrevention = true;
	private Vector3 mousePreviousPosition;
	public float maxVelocity = 1f;

	void Awake(){
		listeners = new List<GameObject>();
		// This plane is rebuilt by InitializePlane at every StartDragging.
		plane =  new Plane(normal.normalized, pointIn);
	}

	void OnDestroy() {
		UnityInputDetectorBehaviour input = GetComponent<UnityInputDetectorBehaviour>();
		input.OnTouch -= OnTouch;
		// The release event is static, so the handler must be removed here or the event keeps a
		// reference to this destroyed component.
		UnityInputDetectorBehaviour.OnTouchReleaseAnywhere -= OnTouchReleaseAnywhere;
	}

	void Start () {
		UnityInputDetectorBehaviour input = GetComponent<UnityInputDetectorBehaviour>();
		input.OnTouch += OnTouch;
		UnityInputDetectorBehaviour.OnTouchReleaseAnywhere += OnTouchReleaseAnywhere;
	}

	void Update () {
		if(dragging){
			Vector3 inputPosition = GetInputPosition();
			var currentCamera = GetCamera();
			

			Vector3 positionOnPlane = new Vector3();
			// Depth 1 gives a world point on the pointer's ray one unit in front of the camera.
			// GetScreenProjectionOnPlane then casts that same ray onto the plane.
			Vector3 cameraPosition = currentCamera.ScreenToWorldPoint(new Vector3(inputPosition.x, inputPosition.y, 1f));
			
			bool hasHit = GetScreenProjectionOnPlane( new Vector3(cameraPosition.x, cameraPosition.y, cameraPosition.z), out positionOnPlane);;
			
			if(hasHit){
				if(useOffset){
					positionOnPlane += offset;
				}

				if(GetComponent<Rigidbody>() != null){

					// The velocity is the step since the last point divided by
					// Time.fixedDeltaTime, capped at maxVelocity. For example, a step of 0.02 with
					// a fixedDeltaTime of 0.02 gives 1. A VelocityChange of target minus current
					// velocity leaves the body moving at exactly that target.
					Vector3 mouseDeltaPosition = (positionOnPlane - mousePreviousPosition) / Time.fixedDeltaTime;
					mouseDeltaPosition = Vector3.ClampMagnitude(mouseDeltaPosition, this.maxVelocity);
					GetComponent<Rigidbody>().AddForce(mouseDeltaPosition - GetComponent<Rigidbody>().velocity, ForceMode.VelocityChange);
					mousePreviousPosition = positionOnPlane;
				}

				// Clamping the viewport coordinates to 0..1 and projecting again keeps the object
				// inside the camera view. Keeping z unchanged puts the clamped point back at the
				// same depth.
				if(offscreenPrevention){
					var viewportPoint = currentCamera.WorldToViewportPoint(positionOnPlane);
					viewportPoint.x = Mathf.Clamp(viewportPoint.x, 0, 1);
					viewportPoint.y = Mathf.Clamp(viewportPoint.y, 0, 1);
					Vector3 clampedCameraPosition = currentCamera.ViewportToWorldPoint(viewportPoint);
					GetScreenProjectionOnPlane(clampedCameraPosition, out positionOnPlane);
				}
			

				transform.position = positionOnPlane;
				

				
				// Dispatchs OnDrag event
				if(OnDrag != null){
					OnDrag(this);
				}
			}
		}
	}

	/// <summary>
	/// Turns a world point into a camera ray through its viewport position and intersects that ray
	/// with the plane. If the plane is parallel to the ray or behind the camera, it returns false
	/// with a zero vector.
	/// </summary>
	private bool GetScreenProjectionOnPlane(Vector3 position, out Vector3 positionOnPlane){
		Camera currentCamera = GetCamera();
		float distance = 0f;

		var viewportPoint = currentCamera.WorldToViewportPoint(position);
		Ray ray = currentCamera.ViewportPointToRay(new Vector3(viewportPoint.x, viewportPoint.y, viewportPoint.z));

		bool rayHit = plane.Raycast(ray, out distance);
		if(rayHit){
			positionOnPlane = ray.GetPoint(distance);
			return true;
		}

		positionOnPlane = new Vector3();
		return false;
	}

	void OnEnable(){
		// Re-enabling a component that was dragging raises OnDragEnd and does not resume the drag.
		StopDragging();
	}

	 // INPUT management
	
	void OnTouch( UnityInputDetectorTouch touch ){
		
		// A disabled component can still get input events, so enabled is checked. Only the first
		// finger starts a drag.
		if( enabled && touch.fingerId == 0 ) {
			StartDragging();
		}
	}

	public void OverrideDragOffset(Vector3 _offset)
	{
		// StartDragging recomputes the offset, so an override lasts only until the next drag
		// begins.
		offset = _offset;
	}
	
	/// <summary>
	/// Returns the 2d position of the input
	/// </summary>
	/// <returns>The input position.</returns>
	Vector3 GetInputPosition() {
		// This reads the mouse in the editor and the first touch elsewhere, so on device it needs
		// at least one active touch.
		return Application.isEditor ? Input.mousePosition : (Vector3)Input.touches[0].position;
	}
	
	/// <summary>
	/// Manages the events when touch is released
	/// </summary>
	/// <param name="touch">Touch.</param>
	void OnTouchReleaseAnywhere( UnityInputDetectorTouch touch ) {
		if( touch.fingerId == 0 ) {
			StopDragging();
		}
	}
	
	Camera GetCamera() {
		return overrideCamera != null ? overrideCamera : Camera.main;
	}
	
	public void StartDragging() {
		Vector3 positionOnPlane = new Vector3();
		
		Vector3 inputPosition = GetInputPosition();
		var currentCamera = GetCamera();

		Vector3 cameraPosition = currentCamera.ScreenToWorldPoint(new Vector3(inputPosition.x, inputPosition.y, 1f));
		// Unless putObjectOnPlane is set, the plane goes through the object's current position, so
		// the drag keeps the object's depth along the normal.
		InitializePlane();

		
		bool hasHit = GetScreenProjectionOnPlane( new Vector3(cameraPosition.x, cameraPosition.y, cameraPosition.z), out positionOnPlane);

		if(hasHit){
			mousePreviousPosition = positionOnPlane;

			Vector3 thisPositionOnPlane = new Vector3();
			GetScreenProjectionOnPlane(transform.position, out thisPositionOnPlane);

			// compute offset
			offset = thisPositionOnPlane - positionOnPlane;
			// Update adds the offset to each point, so the seed has it too.
			if(useOffset){
				mousePreviousPosition += offset;
			}
			// If the pointer ray misses the plane, no drag starts and no event is raised.
			dragging = true;

			// Dispatchs OnDragStart event
			if(OnDragStart != null){
				OnDragStart(this);
			}

		}
		
	}
	
	void InitializePlane() {
		if(!putObjectOnPlane){
			var newPlane = new Plane(normal.normalized, transform.position);
			plane = newPlane;
		}
		else {
			plane = new Plane(normal.normalized, pointIn);
		}
	}
	
	
	public void StopDragging() {
		// The guard makes OnDragEnd fire once per drag, even when release and OnEnable both call
		// this.
		if( dragging ) {
			dragging = false;


			if(OnDragEnd != null){
				OnDragEnd(this);
			}
		}
	}
	
	
	
	void Dispatch( string message ) {
		for( int i = listeners.Count - 1; i >= 0; i-- ) {
			GameObject go = listeners[i];
			if( go ) {
				go.SendMessage(message, this, SendMessageOptions.DontRequireReceiver );
			} else {
				listeners.RemoveAt( i );
			}
		}
		gameObject.SendMessage(message, this, SendMessageOptions.DontRequireReceiver );
	}

	/// <summary>
	/// The values are only stored, and they take effect when StartDragging next rebuilds the plane.
	/// </summary>
	public void SetPlane(Vector3 aNormal, Vector3 aPointIn){
		normal = aNormal;
		pointIn = aPointIn;
	}

	public void SetPutObjectOnPlane(bool b){
		putObjectOnPlane = b;
	}
}
