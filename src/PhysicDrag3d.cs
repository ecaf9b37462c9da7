/*
 * Drags a Rigidbody toward the pointer's projection on a plane and can throw it on release.
 * FixedUpdate moves the body by a speed-capped step and records the last five velocities. On
 * release that history can become the body's velocity. Start, drag and end notices go by
 * SendMessage to registered listener objects and to this object itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(UnityInputDetectorBehaviour))]
public class PhysicDrag3d : MonoBehaviour 
{
	bool dragging;
	Vector3 offset;
	
	public Camera overrideCamera;
	
	private List<GameObject> listeners;
	
	public float maxPower = 3f;

	public bool lockOnRelease = false;

	public bool KeepForceOnRelease = true;

	public Vector3 pointIn;
	public Vector3 normal;
	public bool putObjectOnPlane = false;
	private Plane plane;
	
	/// <summary>
	/// Holds up to the five latest per-second drag velocities, which GetAverageDelta uses.
	/// </summary>
	private Queue previousDeltas;

	void Awake(){
		listeners = new List<GameObject>();
		plane =  new Plane(normal.normalized, pointIn);
	}

	void Start () {
		previousDeltas = new Queue();
	}
	
	void FixedUpdate(){
		if(dragging){
			Vector3 inputPosition = GetInputPosition();
			Vector3 positionOnPlane = new Vector3();
			var currentCamera = GetCamera();
			
			Vector3 cameraPosition = currentCamera.ScreenToWorldPoint(new Vector3(inputPosition.x, inputPosition.y, 1f));
			
			bool hasHit = GetScreenProjectionOnPlane( new Vector3(cameraPosition.x, cameraPosition.y, cameraPosition.z), out positionOnPlane);;
			Vector3 thisPositionOnPlane = new Vector3();
			bool hasHit2 = GetScreenProjectionOnPlane(transform.position, out thisPositionOnPlane);
			
			if(hasHit && hasHit2){
				
				// This is the gap between where the grab point should be and where the object
				// projects, turned into a velocity. For example, a gap of 0.1 with a
				// fixedDeltaTime of 0.02 gives 5. A maxPower of 3 caps that at 3, so the body
				// moves 0.06 this step.
				Vector3 deltaPosition = (positionOnPlane - thisPositionOnPlane + offset);
				deltaPosition *= ( 1 / Time.fixedDeltaTime);
				
				float magnitude = deltaPosition.magnitude;
				// A zero gap normalizes to zero, so the body stays still.
				deltaPosition.Normalize();
				deltaPosition *= Mathf.Min(magnitude, maxPower);
				
				GetComponent<Rigidbody>().MovePosition(GetComponent<Rigidbody>().position + deltaPosition * Time.fixedDeltaTime);
				
				previousDeltas.Enqueue(deltaPosition);
				
				if(previousDeltas.Count > 5){
					previousDeltas.Dequeue();
				}
				
				Dispatch( "OnDrag" );
			}
		}
	}
	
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
		// This clears the flag without dispatching OnDragEnd or changing the Rigidbody.
		dragging = false;
	}
	
	void OnTouch( UnityInputDetectorTouch touch ){
		
		if( enabled ) {
			StartDragging();
		}
	}
	
	public void OverrideDragOffset(Vector3 _offset)
	{
		offset = _offset;
	}

	
	Vector3 GetInputPosition() {
		return Application.isEditor ? Input.mousePosition : (Vector3)Input.touches[0].position;
	}
	
	void OnTouchReleaseAnywhere( UnityInputDetectorTouch touch ) {
		if(dragging){
			dragging = false;

			// With lockOnRelease the body freezes. Otherwise KeepForceOnRelease gives it the
			// average recent drag velocity so it keeps moving.
			if(lockOnRelease){
				GetComponent<Rigidbody>().isKinematic = true;
			}

			if(KeepForceOnRelease){
				Vector3 n_averageDelta = GetAverageDelta();
				
				GetComponent<Rigidbody>().velocity = n_averageDelta;
				previousDeltas.Clear();
			}
			
			Dispatch("OnDragEnd");
		}
	}
	
	/// <summary>
	/// Each delta is divided by the count before summing, so (3,0,0) and (1,0,0) average to
	/// (2,0,0). An empty queue gives zero.
	/// </summary>
	Vector3 GetAverageDelta(){
		Vector3 n_moyenne = new Vector3(0,0,0);
		foreach(Vector3 delta in previousDeltas){
			n_moyenne += delta / previousDeltas.Count;
		}
		return n_moyenne;
	}
	
	Camera GetCamera() {
		return overrideCamera != null ? overrideCamera : Camera.main;
	}
	
	public void StartDragging() {
		Vector3 positionOnPlane = new Vector3();
		
		Vector3 inputPosition = GetInputPosition();
		var currentCamera = GetCamera();
		
		Vector3 cameraPosition = currentCamera.ScreenToWorldPoint(new Vector3(inputPosition.x, inputPosition.y, 1f));
		InitializePlane();
		
		bool hasHit = GetScreenProjectionOnPlane( new Vector3(cameraPosition.x, cameraPosition.y, cameraPosition.z), out positionOnPlane);
		
		if(hasHit){
			Vector3 thisPositionOnPlane = new Vector3();
			GetScreenProjectionOnPlane(transform.position, out thisPositionOnPlane);
			
			// compute offset
			offset = thisPositionOnPlane - positionOnPlane;
			dragging = true;

			// The body is made non-kinematic for the drag, so the lockOnRelease freeze from the
			// last release is undone.
			if(lockOnRelease){
				GetComponent<Rigidbody>().isKinematic = false;
			}

			Debug.Log ( "Drag4" );
			Dispatch("OnDragStart");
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
	
	
	/// <summary>
	/// Unlike a touch release, this applies no throw velocity and leaves the delta history in the
	/// queue.
	/// </summary>
	public void StopDragging() {
		if( dragging ) {

			if(lockOnRelease){
				GetComponent<Rigidbody>().isKinematic = true;
			}

			dragging = false;
			Dispatch("OnDragEnd");
		}
	}
	
	/// <summary>
	/// The list allows duplicates, so a listener added twice gets every message twice.
	/// </summary>
	public void AddEventListener( GameObject go ) {
		listeners.Add( go );
	}
	
	public void RemoveEventListener( GameObject go ) {
		listeners.Remove( go );
	}
	
	
	/// <summary>
	/// Walking backwards lets destroyed listeners, which test false, be removed during the loop.
	/// </summary>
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
	
	public void SetPlane(Vector3 aNormal, Vector3 aPointIn){
		normal = aNormal;
		pointIn = aPointIn;
	}
	
	public void SetPutObjectOnPlane(bool b){
		putObjectOnPlane = b;
	}
}
