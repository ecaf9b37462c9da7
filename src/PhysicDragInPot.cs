/*
 * Lets the player drag a rigidbody along a plane with mouse or touch, then throws it on release. A
 * mouse press on the object, or an OnTouch message, calls StartDragging, which rebuilds the plane
 * and records the grab offset. FixedUpdate then projects both the input and the body onto that
 * plane and moves the body at a capped velocity. Mouse-up, OnTouchReleaseAnywhere or StopDragging
 * ends the drag. OnDragStart, OnDrag and OnDragEnd go to registered listeners and to this object,
 * and a drag started by mouse turns the spoon collider off until mouse-up.
 */
using UnityEngine;
using System.Collections.Generic;

public class PhysicDragInPot : MonoBehaviour {

	private bool dragging = false;
	private Vector3 offset = new Vector3();
    public Camera overrideCamera;

    private List<GameObject> listeners;

    /// <summary>
    /// When set, the body is kinematic between drags: StartDragging clears isKinematic and each of
    /// the three release paths sets it again.
    /// </summary>
    public bool lockOnRelease;

	private Plane plane;
    public Vector3 pointIn;
    public Vector3 normal;
    private Vector3 center = new Vector3(0f, 0f, 0f);
    private float distanceMax = 1.0f;

    public bool putObjectOnPlane;

    /// <summary>
    /// Upper limit on drag speed, in world units per second.
    /// </summary>
    public float maxPower = 3.0f;
    public bool KeepForceOnRelease = true;
    /// <summary>
    /// Holds the last five clamped velocities from FixedUpdate; their mean becomes the release
    /// velocity.
    /// </summary>
    private System.Collections.Queue previousDeltas;

    private PotSpoonCollider spoon;

    private CookingScene cookingScene;

    void Awake()
    {
        listeners = new List<GameObject>();
		plane = new Plane(normal.normalized, pointIn);
        cookingScene = SceneStepManager.GetSceneByType(SceneType.CookingScene) as CookingScene;
    }

    void Start () {
        previousDeltas = new System.Collections.Queue();

        spoon = GetSpoonInUsedPot();
    }

    public bool IsDragging()
    {
        return dragging;
    }

    /// <summary>
    /// Returns the final scene's spoon when that scene is in use, otherwise the cooking pot's spoon
    /// for a BoilingPotUtensil, otherwise null, in which case spoon toggling does nothing.
    /// </summary>
    private PotSpoonCollider GetSpoonInUsedPot()
    {
        if (cookingScene != null)
        {
            if (cookingScene.FinalSceneBeingUsed())
            {
                return FinalScene.GetFinalScene().GetComponentInChildren<PotSpoonCollider>();
            }
            else if (cookingScene.GetUtensilInUse() is BoilingPotUtensil)
            {
                return CookingSceneObjectHelper.GetInstance().GetCookingPotScene().GetComponentInChildren<PotSpoonCollider>();
            }
        }
        return null;

    }
	
	void Update () {

        // The spoon is disabled only if StartDragging actually began a drag, which requires the
        // input ray to hit the plane.
        if (Input.GetMouseButtonDown(0) && IsObjectTouched())
        {
            StartDragging();
            if (dragging)
                DesactivateSpoon();
        }

        if(Input.GetMouseButton(0))
        {

        }

        // Mouse release ends the drag the same way OnTouchReleaseAnywhere does, and it also
        // re-enables the spoon.
        if(Input.GetMouseButtonUp(0) && dragging)
        {
            dragging = false;
            
            if (lockOnRelease) 
            {
                    GetComponent<Rigidbody>().isKinematic = true;
            }

            if (KeepForceOnRelease)
            {
                Vector3 releaseForce = GetAverageDelta();
                GetComponent<Rigidbody>().velocity = releaseForce;
                previousDeltas.Clear();
            }

            Dispatch("OnDragEnd");

            ActivateSpoon();
        }
	}

    bool IsObjectTouched()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // RaycastAll lets the object count as touched even when other colliders lie in front of
        // it.
        RaycastHit[] hits = Physics.RaycastAll(ray);

        foreach (RaycastHit hit in hits)
        {
            if (hit.transform == transform)
                return true;
        }
        return false;
    }



    void ActivateSpoon()
    {
        if (spoon != null)
            spoon.ActivateCollider();
    }

    void DesactivateSpoon()
    {
        if (spoon != null)
            spoon.DeactivateCollider();
    }

    void FixedUpdate()
    {
        

        if (dragging)
        {
            Vector3 inputPosition = GetInputPosition();
            //Séparation des coordonnées en x, y, z
            //screen to World utilise les coordonnées de l'écran
            Vector3 point = new Vector3();
            Camera cameraToUse = GetCamera();
            // Takes the input point one unit in front of the camera; once it is re-projected
            // through the camera onto the plane, only its screen position matters.
            Vector3 worldPoint = cameraToUse.ScreenToWorldPoint(new Vector3(inputPosition.x, inputPosition.y, 1));

            bool result = GetScreenProjectionOnPlane(new Vector3(worldPoint.x, worldPoint.y, worldPoint.z), out point);

            Vector3 planePoint = new Vector3();
            bool resultPlane = GetScreenProjectionOnPlane(GetComponent<Rigidbody>().transform.position, out planePoint);



            if (result && resultPlane)
            {
                // Adding the grab offset makes the target the body's start position plus the
                // input's movement since the drag began, so the body does not snap under the
                // finger.
                Vector3 delta = (point - planePoint) + offset;
                

                // The distance per step becomes a velocity, is capped to maxPower and is applied
                // for one step; for example, a 0.1 gap with a 0.02 s step gives 5 units/s, which
                // is capped to 3, so the body moves 0.06 this step.
                delta *= 1.0f / Time.fixedDeltaTime;
                

                float magnitude = delta.magnitude;

                delta = delta.normalized;

                delta = delta * Mathf.Min(magnitude, maxPower);

                
                GetComponent<Rigidbody>().MovePosition(GetComponent<Rigidbody>().position + delta * Time.fixedDeltaTime);
                previousDeltas.Enqueue(delta);
                if (previousDeltas.Count > 5)
                {
                    previousDeltas.Dequeue();
                }
                Dispatch("OnDrag");
            }


        }
    }

    /// <summary>
    /// Converts a world point to viewport coordinates and casts the camera ray through it onto
    /// plane; if the ray misses, it returns false with a zero vector and FixedUpdate skips that
    /// step.
    /// </summary>
    bool GetScreenProjectionOnPlane(Vector3 position, out Vector3 positionOnPlane)
    {
        Camera cameraToUse = GetCamera();
        float distance = 0f;
        Vector3 projectionInScreen = cameraToUse.WorldToViewportPoint(position);
        Ray ray = cameraToUse.ViewportPointToRay(new Vector3(projectionInScreen.x, projectionInScreen.y, projectionInScreen.z));

        if (plane.Raycast(ray, out distance))
        {
            positionOnPlane = ray.GetPoint(distance);
            return true;
        }
        else
        {
            // Ray parralel to plane
            positionOnPlane = new Vector3();
            return false;
        }
    }
    
    void OnEnable()
    {
        dragging = false;
    }

    void OnTouch(UnityInputDetectorTouch touch)
    {
        if(enabled)
        {
            StartDragging();
        }
    }

    public void OverrideDragOffset(Vector3 _offset)
    {
        offset = _offset;
    }

    private Vector3 GetInputPosition()
    {
        // The editor reads the mouse and other builds read the first touch, so a touch must be
        // active.
        if(Application.isEditor)
        {
            return Input.mousePosition;
        }
        else
        {
            return Input.touches[0].position;
        }
        
    }

    /// <summary>
    /// Touch release ends the drag like mouse-up but leaves the spoon collider unchanged.
    /// </summary>
    void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch)
    {
        if(dragging)
        {
            dragging = false;
            if (lockOnRelease) {
                    GetComponent<Rigidbody>().isKinematic = true;
            }
            if (KeepForceOnRelease)
            {
                Vector3 releaseForce = GetAverageDelta();
                GetComponent<Rigidbody>().velocity = releaseForce;
                previousDeltas.Clear();
            }

            Dispatch("OnDragEnd");

            
        }
    }

    private Vector3 GetAverageDelta()
    {
        Vector3 averageDelta = new Vector3(0, 0, 0);
        foreach (Vector3 delta in previousDeltas)
        {
            // Each term is divided by the count, so the sum is the mean; an empty queue yields
            // zero velocity.
            averageDelta += delta / previousDeltas.Count;
        }
        return averageDelta;
    }

    private Camera GetCamera()
    {
        if (overrideCamera != null )
        {
            return overrideCamera;
        }
        else
        {
            return Camera.main;
        }

    }

    public void StartDragging()
    {
        Vector3 offsetPoint = new Vector3();
        Vector3 inputPosition = GetInputPosition();
        Camera cameraToUse = GetCamera();

        InitializePlane();

        Vector3 worldPoint = cameraToUse.ScreenToWorldPoint(new Vector3(inputPosition.x, inputPosition.y, 1));

        bool result = GetScreenProjectionOnPlane(new Vector3(worldPoint.x, worldPoint.y, worldPoint.z), out offsetPoint);

        if (result)
        {
            Vector3 initialPosition = new Vector3();
            bool initResult = GetScreenProjectionOnPlane(GetComponent<Rigidbody>().transform.position, out initialPosition);


            offset = initialPosition - offsetPoint;

            dragging = true;

            if (lockOnRelease)
            {
                GetComponent<Rigidbody>().isKinematic = false;
            }

            Dispatch("OnDragStart");
        }
    }

    /// <summary>
    /// Without putObjectOnPlane, the plane passes through the body's current position, so the drag
    /// keeps the body's height along normal; otherwise the fixed plane through pointIn is used and
    /// the body is pulled onto it.
    /// </summary>
    private void InitializePlane()
    {
        if (!putObjectOnPlane)
        {
            Plane currentPlane = new Plane(normal.normalized, GetComponent<Rigidbody>().transform.position);
            plane = currentPlane;
        }
        else
        {
            plane = new Plane(normal.normalized, pointIn);
        }
    }
    
    /// <summary>
    /// Ends a drag from code with no throw velocity and without re-enabling the spoon.
    /// </summary>
    public void StopDragging()
    {
        if(dragging)
        {
            if (lockOnRelease)
            {
                GetComponent<Rigidbody>().isKinematic = true;
            }
            dragging = false;
            Dispatch("OnDragEnd");
        }
    }
    
    public void AddEventListener (GameObject go)
    {
        listeners.Add(go);
    }

    public void RemoveEventListener(GameObject go)
    {
        listeners.Remove(go);
    }

    /// <summary>
    /// Walks listeners backwards so destroyed ones can be removed in place, then sends the message
    /// to this object as well; DontRequireReceiver lets objects without the handler ignore it.
    /// </summary>
    void Dispatch(string message)
    {
        for (int i = listeners.Count - 1; i >= 0; i--)
        {
            GameObject currentListener = listeners[i];
            
            if (currentListener)
            {
                currentListener.SendMessage(message, this, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                listeners.RemoveAt(i);
            }

        }
        gameObject.SendMessage(message, this, SendMessageOptions.DontRequireReceiver);

    }

    /// <summary>
    /// Only stores the values: normal takes effect at the next StartDragging, and pointIn only when
    /// putObjectOnPlane is set.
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

}
