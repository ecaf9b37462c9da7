/*
 * Spins the soup rigidbody about the vertical axis to follow the spoon's rotation speed, read from
 * the DragRotate3d beside the parent's SpoonRotatingCollider. The surface ripple fades in with the
 * spin. Torque is applied only after ActivatePotSoup, and both activating and deactivating reset
 * the tilt to 270 degrees on x while keeping y.
 */
using UnityEngine;

public class PotSoup : MonoBehaviour {

    float accelerationSpeed;
    float minimalScale = 0.6549084f;
    float maximalScale = 1.925188f;

    Vector3 rotatingAxis;

    DragRotate3d spoonRotateScript;

    PotSoupRipple ripple;

    bool potSoupActivated;
	// Use this for initialization
	void Start ()
    {
        spoonRotateScript = transform.parent.GetComponentInChildren<SpoonRotatingCollider>().GetComponent<DragRotate3d>();
        ripple = GetComponentInChildren<PotSoupRipple>();

        rotatingAxis = new Vector3(0,1,0);
	}

    public void ActivatePotSoup()
    {
        potSoupActivated = true;
        ResetRotation();
    }

    public void DesactivatePotSoup()
    {
        potSoupActivated = false;
        ResetRotation();
    }

    void FixedUpdate()
    {
           
        if (potSoupActivated)
        {
            if ( SpoonIsMoving())
            {
                if ( SpoonInSoupRotationDirection())
                {
                    // accelerationSpeed moves toward the spoon speed by at most fixedDeltaTime per
                    // step and is added as torque every step, so the spin builds up.
                    accelerationSpeed = Mathf.MoveTowards(accelerationSpeed, spoonRotateScript.GetSpeed(), Time.fixedDeltaTime);
                    rigidbody.AddTorque (Vector3.Normalize(rotatingAxis) * accelerationSpeed,ForceMode.VelocityChange);
                }
                else
                {
                    accelerationSpeed = Mathf.MoveTowards(accelerationSpeed, spoonRotateScript.GetSpeed(), Time.fixedDeltaTime);
                    // A spoon turning against the current direction brakes at twice the strength.
                    rigidbody.AddTorque(-Vector3.Normalize(rotatingAxis) * accelerationSpeed *2, ForceMode.VelocityChange);
                }
            }

        }
    
        

        // Ripple alpha follows the angular speed, clamped to 0..1, and this runs even while the
        // soup is deactivated.
        ripple.SetTransparency(rigidbody.angularVelocity.magnitude / 1.0f);
        
    }

    bool SpoonIsMoving()
    {
       // Spoon speeds of magnitude 0.05 or less count as still.
       return (Mathf.Abs(spoonRotateScript.GetSpeed()) > 0.05);
    }

    bool SpoonInSoupRotationDirection()
    {
        bool isInAcceleratingSpeed = Mathf.Sign(accelerationSpeed) == Mathf.Sign(spoonRotateScript.GetSpeed());
        return isInAcceleratingSpeed || spoonRotateScript.GetSpeed() == 0.0f;
    }

    private void ResetRotation()
    {
            transform.rotation = Quaternion.Euler(270f, transform.rotation.eulerAngles.y, 0f);
    }
}
