/*
 * Drags this object across a plane by projecting finger 0, or the mouse in the editor, through the
 * camera onto that plane each frame. A drag starts from a touch on this object's collider. Once
 * the pan is started and no ingredient is selected, a touch anywhere also starts one, enables this
 * collider and makes the cover solid. A release of finger 0 ends the drag and, under those same
 * conditions, undoes those changes. When a Rigidbody is present, its velocity follows the pointer
 * up to maxVelocity. Listeners and this GameObject receive OnDragStart, OnDrag and OnDragEnd.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UnityInputDetectorBehaviour))]
public class FryingPanCustomDrag3d : MonoBehaviour
{
    private bool dragging;
    private List<GameObject> listeners;
    public Camera overrideCamera;
    /// <summary>
    /// The plane point and normal are used only when putObjectOnPlane is set; otherwise the plane
    /// passes through the object's position at drag start.
    /// </summary>
    public Vector3 pointIn;
    public Vector3 normal;
    public bool offscreenPrevention = true;
	public bool putObjectOnPlane;
    /// <summary>
    /// Speed limit, in units per second, on the velocity set on the Rigidbody while dragging.
    /// </summary>
    public float maxVelocity = 1;
	
	/// <summary>
	/// Solid while a drag started from anywhere is active, and a trigger again after its release.
	/// </summary>
	public Collider fryingpanCover;

    private Plane plane;
    /// <summary>
    /// The last projected pointer point; the drag velocity is computed from the move away from it.
    /// </summary>
    private Vector3 mousePreviousPosition;
	
	private bool IsFryingPanStarted;
	private bool IfSelectedAnIngredient;

    void Awake()
    {
        listeners = new List<GameObject>();
        // This plane comes from inspector values. StartDragging rebuilds it, so SetPlane and
        // SetPutObjectOnPlane take effect at the next drag start.
        plane = new Plane(normal.normalized, pointIn);
    }
	
	void Start()
	{
		IsFryingPanStarted = false;
		IfSelectedAnIngredient = false;
		GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
        // These events are static, so OnDestroy removes the handlers; otherwise the events would
        // go on calling this destroyed instance.
        UnityInputDetectorBehaviour.OnTouchAnywhere += OnTouchAnywhere;
        UnityInputDetectorBehaviour.OnTouchReleaseAnywhere += OnTouchReleaseAnywhere;
	}
	
	void OnDestroy() {
        UnityInputDetectorBehaviour.OnTouchAnywhere -= OnTouchAnywhere;
        UnityInputDetectorBehaviour.OnTouchReleaseAnywhere -= OnTouchReleaseAnywhere;
    }

    void Update()
    {
        if (dragging)
        {
            Vector3 inputPosition = GetInputPosition();
			Camera cam = GetCamera();
            Vector3 screenProjection = new Vector3();
            // A world point at depth 1 on the pointer's ray; GetScreenProjectionOnPlane casts that
            // ray onto the drag plane.
            Vector3 screenProjectionN = cam.ScreenToWorldPoint(new Vector3(inputPosition.x, inputPosition.y, 1));

            bool rayIntersectedPlane = GetScreenProjectionOnPlane(new Vector3(screenProjectionN.x, screenProjectionN.y, screenProjectionN.z), out screenProjection);
            if (rayIntersectedPlane)
            {
                if (rigidbody != null)
                {
                    // Example: a move of 0.05 with a fixed timestep of 0.02 asks for 2.5, which is
                    // clamped to maxVelocity 1. A velocity change of goal minus current then sets
                    // the velocity to the goal.
                    Vector3 goalVelocity = (screenProjection - mousePreviousPosition) / Time.fixedDeltaTime;
                    goalVelocity = Vector3.ClampMagnitude(goalVelocity, maxVelocity);
                    rigidbody.AddForce(goalVelocity - rigidbody.velocity, ForceMode.VelocityChange);
                    mousePreviousPosition = screenProjection;
                }

                if (offscreenPrevention)
                {
                    // Clamps the point to the camera view on both axes and projects it back onto
                    // the plane.
                    Vector3 viewportPosition = cam.WorldToViewportPoint(screenProjection);
                    viewportPosition.x = Mathf.Clamp(viewportPosition.x, 0.0f, 1.0f);
                    viewportPosition.y = Mathf.Clamp(viewportPosition.y, 0.0f, 1.0f);

                    Vector3 clampedPosition = cam.ViewportToWorldPoint(viewportPosition);

                    GetScreenProjectionOnPlane(clampedPosition, out screenProjection);
                }

                // The position is also set directly, so the object follows the pointer even
                // without a Rigidbody.
                transform.position = screenProjection;

                Dispatch("OnDrag");
            }
        }
    }

    /// <summary>
    /// Casts a camera ray through the viewport position of the given point. It returns false and a
    /// zero vector when Plane.Raycast misses, as it does for a ray parallel to the plane or a plane
    /// behind the camera.
    /// </summary>
    private bool GetScreenProjectionOnPlane(Vector3 position, out Vector3 positionOnPlane)
    {
        var cam = GetCamera();
        float enter = 0.0f;
		
        Vector3 viewportPos = cam.WorldToViewportPoint(position);
        Ray ray = cam.ViewportPointToRay(new Vector3(viewportPos.x, viewportPos.y, viewportPos.z));
        bool hitPlane = plane.Raycast(ray, out enter);

        if (hitPlane)
        {
				positionOnPlane = ray.GetPoint (enter);
				return true;
        }
        else
        {
            positionOnPlane = new Vector3();
            return false;
        }
    }

    void OnEnable()
    {
        // Clears any drag left over from before the component was disabled; OnDragEnd is sent only
        // if one was active.
        StopDragging();
    }

    void OnTouch(UnityInputDetectorTouch touch)
    {
		// Only the first finger can start a drag.
		if (enabled && touch.fingerId == 0)
        {
            StartDragging();
        }
    }
	
	void OnTouchAnywhere(UnityInputDetectorTouch touch) 
	{
		if (enabled && IsFryingPanStarted && !IfSelectedAnIngredient && touch.fingerId == 0) {
			this.collider.enabled = true;
			fryingpanCover.isTrigger = false;
			StartDragging();
		}
	}
	
	/// <summary>
	/// Reads Input.touches[0] outside the editor, so at least one touch must be active when this is
	/// called.
	/// </summary>
	Vector3 GetInputPosition() //for USE drag scripts
	{
		if (Application.isEditor)
		{
			return Input.mousePosition;
		}
		else
		{
			return (Vector3)Input.touches[0].position;
		}
	}
	
	void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch) 
	{
        // Undoes what OnTouchAnywhere set and stops the object moving.
        if (touch.fingerId == 0 && IsFryingPanStarted && !IfSelectedAnIngredient)
        {
			this.collider.enabled = false;
			fryingpanCover.isTrigger = true;
			this.rigidbody.velocity = Vector3.zero;
			StopDragging();
        }
        else if (touch.fingerId == 0)
        {
			// A drag begun by a touch on the pan itself ends on release too.
			StopDragging();
        }
	}
	

    private Camera GetCamera()
    {
        return overrideCamera != null ? overrideCamera : Camera.main;
    }

    /// <summary>
    /// Snaps the object to the projected pointer and sets mousePreviousPosition to the same point,
    /// so the first Update asks for zero velocity. If the ray misses the plane, no drag starts and
    /// no message is sent.
    /// </summary>
    public void StartDragging()
    {
        Vector3 screenProjection = new Vector3();
		Vector3 inputPosition = GetInputPosition();
		
        Camera cam = GetCamera();
		InitializePlane();

        Vector3 screenProjectionN = cam.ScreenToWorldPoint(new Vector3(inputPosition.x, inputPosition.y, 1));
        bool rayIntersectedPlane = GetScreenProjectionOnPlane(new Vector3(screenProjectionN.x, screenProjectionN.y, screenProjectionN.z), out screenProjection);
        if (rayIntersectedPlane)
        {
            mousePreviousPosition = screenProjection;
            transform.position = screenProjection;

            dragging = true;
            Dispatch("OnDragStart");
        }
    }
	
	private void InitializePlane()
	{
		if (!putObjectOnPlane)
		{
			// The plane runs through the object's current position, so a drag keeps the object's
			// height along the normal.
			Plane plane = new Plane(normal.normalized, transform.position);
			this.plane = plane;
		}
		else
		{
			this.plane = new Plane(normal.normalized, pointIn);
		}
	}

    public void StopDragging()
    {
        // OnDragEnd is sent once per drag however often this is called.
        if (dragging)
        {
            dragging = false;
            Dispatch("OnDragEnd");
        }
    }

    public void AddEventListener(GameObject go)
    {
        listeners.Add(go);
    }

    public void RemoveEventListener(GameObject go)
    {
        listeners.Remove(go);
    }

    private void Dispatch(string message)
    {
        // Runs backwards so that RemoveAt on destroyed listeners does not skip the next entry.
        for (var i = listeners.Count - 1; i >= 0; i--)
        {
            var listener = listeners[i];
            if (listener)
            {
                listener.SendMessage(message, this, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                listeners.RemoveAt(i);
            }
        }

        // The dragged object gets each message too; listeners without a handler are ignored.
        gameObject.SendMessage(message, this, SendMessageOptions.DontRequireReceiver);
    }
	
	public void SetPlane(Vector3 aNormal, Vector3 aPointIn)
	{
		normal = aNormal;
		pointIn = aPointIn;
	}
	
	public void SetPutObjectOnPlane(bool b)
	{
		putObjectOnPlane = b;
	}
	
	/// <summary>
	/// Whether the flag is set on or off, this turns off the collider and ends any drag; only
	/// OnTouchAnywhere turns the collider back on.
	/// </summary>
	public void SetIsFryingPanStarted(bool flag)
	{
		IsFryingPanStarted = flag;
		this.collider.enabled = false;
		StopDragging();
	}

    public void SetIfSelectedAnIngredient(bool flag)
    {
        IfSelectedAnIngredient = flag;
    }

    public bool GetIfSelectedAnIngredient()
    {
        return IfSelectedAnIngredient;
    }
}
