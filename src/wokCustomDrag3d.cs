/*
 * Lets the player drag the wok across a plane. A touch on this object starts a drag, as does, once
 * the wok scene has started, a touch anywhere on no object or on two named objects; finger 0's
 * release ends it. On each frame of a drag, Update casts the input onto the plane, sets the body's
 * velocity toward that point, moves the object there and sends OnDrag to listeners and itself.
 * StopDragging sends OnDragEnd once.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UnityInputDetectorBehaviour))]
public class wokCustomDrag3d : MonoBehaviour
{
    private bool dragging;

    /// <summary>
    /// GameObjects that receive OnDrag and OnDragEnd through SendMessage; destroyed ones are pruned
    /// during dispatch.
    /// </summary>
    private List<GameObject> listeners;

    public Camera overrideCamera;

    /// <summary>
    /// Start overwrites this with the object's position; it is used only when putObjectOnPlane is
    /// set.
    /// </summary>
    public Vector3 pointIn;

    public Vector3 normal;

    public bool offscreenPrevention = true;

    public bool putObjectOnPlane;

    public float maxVelocity = 1f;

    /// <summary>
    /// Built from the inspector values in Awake and rebuilt at each StartDragging.
    /// </summary>
    private Plane plane;

    private Vector3 mousePreviousPosition;

    public Collider wokCover;

    private bool IsWokSceneStarted;

	bool IfSelectedAnIngredient;

    private void Awake()
    {
        listeners = new List<GameObject>();
        plane = new Plane(normal.normalized, pointIn);
    }

    private void Start()
    {
        IsWokSceneStarted = false;
		IfSelectedAnIngredient = false;
        pointIn = transform.position;
        GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
        UnityInputDetectorBehaviour.OnTouchAnywhere += OnTouchAnywhere;

        UnityInputDetectorBehaviour.OnTouchReleaseAnywhere += OnTouchReleaseAnywhere;


    }

    private void OnDestroy()
    {
        UnityInputDetectorBehaviour.OnTouchAnywhere -= OnTouchAnywhere;
        UnityInputDetectorBehaviour.OnTouchReleaseAnywhere -= OnTouchReleaseAnywhere;

    }

    private void Update()
    {
        if (dragging)
        {
            Vector3 position = GetInputPosition();
            Camera cam = GetCamera();
            Vector3 newPosition = new Vector3();
            // A point one unit in front of the camera under the finger; GetScreenProjectionOnPlane
            // turns it back into a ray onto the plane.
            Vector3 nearPosition = cam.ScreenToWorldPoint(new Vector3(position.x, position.y, 1f));
            bool onPlane = GetScreenProjectionOnPlane(new Vector3(nearPosition.x, nearPosition.y, nearPosition.z), out newPosition);

            if (onPlane)
            {
                if (rigidbody != null)
                {
                    // Uses the physics step, not the frame time: 0.05 units with a step of 0.02
                    // gives 2.5 per second, then clamped to maxVelocity, which is 1 by default.
                    Vector3 velocity = (newPosition - mousePreviousPosition) / Time.fixedDeltaTime;

                    velocity = Vector3.ClampMagnitude(velocity, maxVelocity);

                    // Adding target minus current velocity as VelocityChange sets the velocity to
                    // the target, whatever the mass.
                    rigidbody.AddForce(velocity - rigidbody.velocity, ForceMode.VelocityChange);

                    mousePreviousPosition = newPosition;
                }

                //offscreen prevention

                if (offscreenPrevention)
                {
                    Vector3 viewportPosition = cam.WorldToViewportPoint(newPosition);
                    // Clamps onto the visible area; a viewport x of 1.2 becomes 1, the right edge.
                    viewportPosition.x = Mathf.Clamp(viewportPosition.x, 0f, 1f);
                    viewportPosition.y = Mathf.Clamp(viewportPosition.y, 0f, 1f);

                    Vector3 newViewportPosition = cam.ViewportToWorldPoint(viewportPosition);

                    // The clamped viewport point is cast back onto the plane; if that misses,
                    // newPosition stays unclamped.
                    Vector3 clampedPosition;
                    if (GetScreenProjectionOnPlane(newViewportPosition, out clampedPosition))
                        newPosition = clampedPosition;
                }

                transform.position = newPosition;
                Dispatch("OnDrag");
            }
        }
    }

    private bool GetScreenProjectionOnPlane(Vector3 position, out Vector3 positionOnPlane)
    {
        Camera cam = GetCamera();
        float distance = 0f;
        Vector3 viewPortpoint = cam.WorldToViewportPoint(position);
        // This cast ignores the viewport z; only x and y choose the ray.
        Ray ray = cam.ViewportPointToRay(new Vector3(viewPortpoint.x, viewPortpoint.y, viewPortpoint.z));

        bool hitPlane = plane.Raycast(ray, out distance);

        if (hitPlane)
        {
            positionOnPlane = (ray.GetPoint(distance));
            return true;
        }

        // On a miss the zero vector comes out, and callers skip the move.
        positionOnPlane = new Vector3();
        return false;
    }

    private void OnEnable()
    {
        StopDragging();
    }

    private void OnTouch(UnityInputDetectorTouch touch)
    {
        // Only finger 0 starts a drag, matching the release rule.
        if (!enabled || touch.fingerId != 0)
        {
            return;
        }
        StartDragging();
    }

    private void OnTouchAnywhere(UnityInputDetectorTouch touch)
    {
        if (!enabled || !IsWokSceneStarted)
        {
            return;
        }

		if (touch.source == null
            || touch.source.gameObject.name == "shakeController" || touch.source.gameObject.name == "3dmodeloutfridge")
        {

            if (touch.fingerId != 0)
            {
                return;
            }
            // The collider and a solid cover exist only while such a drag runs; the release undoes
            // both.
            collider.enabled = true;
            wokCover.isTrigger = false;
            StartDragging();
        }
    }

    Vector3 GetInputPosition()
    {
        // Editor runs use the mouse; device builds read the first touch.
        if (Application.isEditor)
        {
            return Input.mousePosition;
        }
        else
        {
            return Input.touches[0].position;
        }
    }

    void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch)
    {
        if (touch.fingerId != 0 || !IsWokSceneStarted) // pan finger is always 0
        {
            // A drag begun by a touch on the wok itself ends on release too.
            if (touch.fingerId == 0)
                StopDragging();
            return;
        }
        // Hiding the collider and zeroing the body's velocity stops the wok's motion on release.
        collider.enabled = false;
        wokCover.isTrigger = true;
        rigidbody.velocity = Vector3.zero;
        StopDragging();

    }

    private Camera GetCamera()
    {
        return overrideCamera != null ? overrideCamera : Camera.main;
    }

    public void StartDragging()
    {
        Vector3 position = new Vector3();
        Vector3 curMousePosition = GetInputPosition();
        Camera cam = GetCamera();
        InitializePlane();
        Vector3 nearPosition = cam.ScreenToWorldPoint(new Vector3(curMousePosition.x, curMousePosition.y, 1f));
        bool onPlane = GetScreenProjectionOnPlane(new Vector3(nearPosition.x, nearPosition.y, nearPosition.z), out position);
        if (onPlane)
        {
            // Seeding the previous point here keeps the first Update velocity from jumping.
            mousePreviousPosition = position;
            transform.position = position;
            dragging = true;
        }
    }

    private void InitializePlane()
    {
        
        if (!putObjectOnPlane)
        {
            // Without putObjectOnPlane the plane passes through the object, so the drag starts
            // without a jump along the normal.
            plane = new Plane(normal.normalized, transform.position);
        }
        else
        {
            plane = new Plane(normal.normalized, pointIn);
        }
        
    }

    /// <summary>
    /// totally stops dragging (could be done automatically when dragging fingerId is removed
    /// or collider is disabled)
    /// </summary>
    public void StopDragging()
    {
        // The guard sends OnDragEnd at most once per drag.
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
        // Walking backwards lets RemoveAt drop destroyed objects without skipping entries; the
        // bool cast is Unity's destroyed-object test.
        for (int i = listeners.Count - 1; i >= 0; --i)
        {
            GameObject go = listeners[i];

            if ((bool)go)
            {
                go.SendMessage(message, this, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                listeners.RemoveAt(i);
            }
        }
        gameObject.SendMessage(message, this, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// The values are only stored: the plane changes at the next StartDragging, and pointIn is used
    /// only when putObjectOnPlane is set.
    /// </summary>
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
    /// Either flag value hides the collider and ends any drag.
    /// </summary>
    public void SetIsWokSceneStarted(bool flag)
    {
        IsWokSceneStarted = flag;
        collider.enabled = false;
        StopDragging();
    }

	/// <summary>
	/// This flag is only stored and read here; nothing in this class acts on it.
	/// </summary>
	public void SetIfSelectedAnIngredient(bool flag)
	{
		IfSelectedAnIngredient = flag;
	}

	public bool GetIfSelectedAnIngredient()
	{
		return IfSelectedAnIngredient;
	}
}
