using System.Collections.Generic;
using UnityEngine;

//
// Custom script from original Drag3d , modified for avoiding an ingredient in the bowl go offScreen and 
// when a specific ingredient is selected a flag will be add to indicate that in order to mix condiment
// and ingredient
// 

//By adding the RequireComponent attribute, we can make sure that a UnityInputDetectorBehaviour is always present when using this script
[RequireComponent (typeof(UnityInputDetectorBehaviour))]
public class saladCustomDrag3d : MonoBehaviour
{		
	//determine wether we are dragging at the current frame
	private bool dragging;
		
	//contains all objects that need a drag event
	private List<GameObject> listeners;

	//custom camera that we can use instead of the main camera
	public Camera overrideCamera;
	
	//point in space that the plane is going to pass through
	public Vector3 pointIn;
	
	//normal for the plane
	public Vector3 normal;
	
	//prevents the object from going beyond camera view
	public bool offscreenPrevention = true;
	
	//maximum velocity that an object can be dragged
	public float maxVelocity = 1f;
	
	/// <summary>
	/// When false, the drag plane passes through where the spoon is at first touch instead of
	/// pointIn.
	/// </summary>
	public bool putObjectOnPlane;


	//Bowl cover
	public Collider saladbowlCover;

	//plane that the drag is taking place
	private Plane plane;
	
	//since we are not using a physics engine, we need to remember where the mouse was to calculate the velocity
	private Vector3 mousePreviousPosition;
	
	private bool IsSaladSceneStarted;

	private bool IfSelectedAnIngredient;
	
	void Awake ()
	{
		listeners = new List<GameObject> ();
		
		// Built from the serialized values at Awake; InitializePlane replaces it on every drag
		// start.
		plane = new Plane (normal.normalized, pointIn);
	}
	
	// Use this for initialization
	void Start ()
	{
		// The spoon stays invisible until a drag scales it up, and shrinks back to zero on
		// release.
		transform.localScale = Vector3.zero;
		IsSaladSceneStarted = false;
	
		IfSelectedAnIngredient = false;
		
		// Overwrites any pointIn set in the inspector with the start position.
		pointIn = transform.position;
		
		GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
		UnityInputDetectorBehaviour.OnTouchAnywhere += OnTouchAnywhere;
		UnityInputDetectorBehaviour.OnTouchReleaseAnywhere += OnTouchReleaseAnywhere;
	}
	
	//clear event references
	void OnDestroy ()
	{
		UnityInputDetectorBehaviour.OnTouchAnywhere -= OnTouchAnywhere;
		UnityInputDetectorBehaviour.OnTouchReleaseAnywhere -= OnTouchReleaseAnywhere;
	}
	
	// Update is called once per frame
	void Update ()
	{	
		if (dragging) {
			
			//current mouse position
			Vector3 inputPosition = GetInputPosition();

			//current camera reference
			Camera usedCamera = GetCamera ();

			//calculate new position
			//original position
			Vector3 newObjectPosition = new Vector3();
			// Depth 1 gives a world point on the input ray, which is then cast onto the drag
			// plane.
			Vector3 worldInputPosition = usedCamera.ScreenToWorldPoint (new Vector3 (inputPosition.x, inputPosition.y, 1));
			bool dragProjectionApplied = GetScreenProjectionOnPlane(new Vector3 (worldInputPosition.x, worldInputPosition.y, worldInputPosition.z), out newObjectPosition);

			//update position
			if (dragProjectionApplied) {
				//check if offscreen prevention is necessary
				if (offscreenPrevention) {
					//current position in viewport
					Vector3 viewportPosition = usedCamera.WorldToViewportPoint (newObjectPosition);
					
					// Clamping to the 0 to 1 viewport range keeps the spoon inside the camera
					// view.
					viewportPosition.x = Mathf.Clamp01 (viewportPosition.x);
					viewportPosition.y = Mathf.Clamp01 (viewportPosition.y);
					
					Vector3 viewerPortalPosition = usedCamera.ViewportToWorldPoint (viewportPosition);
					// Re-projection keeps the clamped point on the plane; if it misses,
					// newObjectPosition becomes zero.
					GetScreenProjectionOnPlane (viewerPortalPosition, out newObjectPosition);
				}
				
				//update position
				transform.position = newObjectPosition;
				
				//dispatch OnDrag 
				Dispatch ("OnDrag");
			}
			
		}
		
	}
	
	private bool GetScreenProjectionOnPlane(Vector3 position, out Vector3 positionOnPlane)
	{
		//current camera reference
		Camera usedCamera = GetCamera ();
		
		//raycast to the plane
		float distance = 0;
		
		//screen projection to the current plane
		Vector3 projection = usedCamera.WorldToViewportPoint(position);
		
		// Casts from the camera through the point's screen position, so only the screen location
		// matters, not its depth.
		Ray ray = usedCamera.ViewportPointToRay(new Vector3(projection.x, projection.y, projection.z));

		if(plane.Raycast(ray, out distance))
		{
			// get hit values
			positionOnPlane = ray.GetPoint(distance);
			
			//out
			return true;
		}
		
		//raycast miss
		positionOnPlane = new Vector3();
		
		//out
		return false;
		
	}
	
	void OnEnable ()
	{
		//reset state
		StopDragging ();
	}
	
	//respond to an UnityInputDetectorBehaviour.OnTouch event
	void OnTouch (UnityInputDetectorTouch touch)
	{
		//left button action.
		if (enabled && touch.fingerId == 0)
			StartDragging ();
	
	}
	
	//respond to an UnityInputDetectorBehaviour.OnTouch event
	void OnTouchAnywhere (UnityInputDetectorTouch touch)
	{		
		//left button action.
		if (enabled && IsSaladSceneStarted && touch.source == null && touch.fingerId == 0)
		{
			collider.enabled = true;
			// The bowl cover blocks physically only while the spoon is dragged, keeping mixed
			// pieces in the bowl.
			saladbowlCover.isTrigger = false;
			StartDragging ();
		}
	}
	
	//calculate the current input position
	//the reason we use input instead of mouse is because Iphone can also handle a mousePosition
	Vector3 GetInputPosition ()
	{
		return  Application.isEditor ? 
			Input.mousePosition :
				 (Vector3) Input.touches[0].position;
	}
	
	void OnTouchReleaseAnywhere (UnityInputDetectorTouch touch)
	{
		// Cancels a grow tween that is still running so the zero scale holds.
		iTween.Stop(gameObject);				
		transform.localScale = Vector3.zero;
		
		//left button action.
		if (touch.fingerId == 0 && IsSaladSceneStarted)
		{
			// Undoes what OnTouchAnywhere set up before ending the drag.
			collider.enabled = false;
			saladbowlCover.isTrigger = true;
			rigidbody.velocity = Vector3.zero;
			StopDragging ();
		}
		else if (touch.fingerId == 0)
		{
			// A drag begun by a touch on the spoon itself ends on release too.
			StopDragging ();
		}
			
	}
	
	private Camera GetCamera ()
	{
		return overrideCamera != null ? overrideCamera : Camera.main;
	}

	public void StartDragging ()
	{
		// The spoon grows over 0.3 seconds while it jumps to the touch point.
		iTween.ScaleTo (gameObject, Vector3.one, 0.3f);

		//because we're usgin a plane we can't use a raycast to grab an object
		//instead we project the input position on the plane
		Vector3 positionOnPlane = new Vector3(); 
		
		//screen projection to the current plane
		Vector3 inputPosition = GetInputPosition ();

		//current camera reference
		Camera usedCamera = GetCamera ();
		
		InitializePlane ();
		
		Vector3 worldInputPosition = usedCamera.ScreenToWorldPoint (new Vector3 (inputPosition.x, inputPosition.y, 1));
		bool projectionApplied = GetScreenProjectionOnPlane(new Vector3 (worldInputPosition.x, worldInputPosition.y, worldInputPosition.z), out positionOnPlane);
			
		// If the ray misses the plane no drag starts and no OnDragStart is sent.
		if (projectionApplied) {
			//let's drag
			mousePreviousPosition = positionOnPlane;
			
			transform.position = positionOnPlane;
			dragging = true;
			
			Dispatch ("OnDragStart");
		}
		
	}
	
	public void StopDragging ()
	{
		if (dragging) {
			dragging = false;
			
			//notify listeners on drag end
			Dispatch ("OnDragEnd");
		}
	}
	
	public void AddEventListener (GameObject go)
	{
		listeners.Add (go);
	}
	
	public void RemoveEventListener (GameObject go)
	{
		listeners.Remove (go);
	}

	//dispatch a message to all listeners
	void Dispatch (string message)
	{
		GameObject aListener;
		
		// Walks backward so destroyed listeners can be removed during the loop.
		for (int i = listeners.Count - 1; i >= 0; i--) {
			aListener = listeners [i];
			if (aListener) {
				aListener.SendMessage (message, this, SendMessageOptions.DontRequireReceiver);
			} else {
				listeners.RemoveAt (i);
			}
		}

		//also dispatch to GameObject
		gameObject.SendMessage (message, this, SendMessageOptions.DontRequireReceiver);
	}
	

	/// <summary>
	/// Does not rebuild the plane; the change takes effect at the next drag start.
	/// </summary>
	public void SetPlane(Vector3 aNormal, Vector3 aPointIn){
		normal = aNormal;
		pointIn = aPointIn;
	}
	
	public void SetPutObjectOnPlane(bool b){
		putObjectOnPlane = b;
	}

	public void SetIsSaladSceneStarted(bool flag){
		IsSaladSceneStarted = flag;
		collider.enabled = false;
		StopDragging();
	}

	public void SetIfSelectedAnIngredient(bool flag){
		IfSelectedAnIngredient = flag;
	}

	public bool GetIfSelectedAnIngredient(){
		return IfSelectedAnIngredient;
	}

	private void InitializePlane(){ //if should not put on plane only change the normal when first touch so that will not effect other component
		
		if(! putObjectOnPlane){
			this.plane = new Plane (normal.normalized,  transform.position);
		}else{
			this.plane = new Plane (normal.normalized, pointIn);
		}
		
	}		
}
