/*
 * Turns an animal's head bone and two eye bones each LateUpdate toward the pointer's hit on a
 * touch panel, toward a target transform, or back to the animated pose. Every mode first restores
 * the rotations stored at the end of the previous frame. It then turns each bone by a
 * speed-limited step, clamps it to an angle from a reference direction and stores the result, so
 * the turn builds up over frames although animation rewrites the bones. Initialization must run
 * first: it snapshots the starting rotations, sets the camera and panel that GetMouseDirection
 * uses, and turns following on.
 */
using UnityEngine;

public class HeadLookAtMouse : MonoBehaviour
{
    public Camera overrideCamera;
    public Collider touchPanel;

    /// <summary>
    /// Speeds are radians per second because they become RotateTowards step angles; the max angles
    /// are degrees, compared with Vector3.Angle.
    /// </summary>
    public float headSpeed = 1.0f;
    public float maxHeadAngle = 90.0f;

    public float eyesSpeed = 3.0f;
    public float maxEyeAngle = 90.0f;

    /// <summary>
    /// When false the head keeps its stored rotation while the eyes still turn.
    /// </summary>
    public bool canHeadMove = true;
    public Transform headBone;
    public Transform leftEyeBone;
    public Transform rightEyeBone;

    Vector3 mousePosition;
    Vector3 frontDir;
    Quaternion oldRotation;
    Vector3 headBackDir;
    Vector3 leftEyeBackDir;
    Vector3 rightEyeBackDir;
    bool isMoving;
    Quaternion oldLeftEyeRotation;
    Quaternion oldRightEyeRotation;
    /// <summary>
    /// Follow flag; together with lookAtTarget it selects the mode in LateUpdate.
    /// </summary>
    bool start;
    RestaurantAnimal animal;
    Transform target;
    bool lookAtTarget;

    void Start()
    {
        animal = GetComponent<RestaurantAnimal>();
    }
    
    void LateUpdate()
    {
        // LateUpdate runs after animation, so these are this frame's animated directions; they
        // become MoveBack's goal and the head's angle reference before the bones are overwritten
        // below.
        headBackDir = headBone.forward;
        leftEyeBackDir = leftEyeBone.forward;
        rightEyeBackDir = rightEyeBone.forward;

        // If the head is blocked, MoveBack runs. When following without a target, the pointer is
        // used while the left button is held, else MoveBack. When following with a target, the
        // pointer wins while held, else the target is used. With a target only, the pointer is
        // ignored, and with neither flag MoveBack runs. A target flag with a null target and no
        // press runs no step that frame.
        if (animal.CanHeadMove())
        {
            if (start && !lookAtTarget)
            {
                if (Input.GetMouseButton(0))
                {
                    FollowMouse();
                }
                else
                {
                    MoveBack();
                }
            }
            else if (start && lookAtTarget)
            {
                if (Input.GetMouseButton(0))
                {
                    FollowMouse();
                }
                else if (target != null)
                {
                    LookAtTarget();
                }
            }
            else if (!start && lookAtTarget)
            {
                if (target != null)
                {
                    LookAtTarget();
                }
            }
            else
            {
                MoveBack();
            }
        }
        else
        {
            MoveBack();
        }
    }

    public void Initialization(Camera camera, Collider touchPanel)
    {
        start = true;
        lookAtTarget = false;
        target = null;
        // The current pose becomes the rotation that the first restore in LateUpdate returns to.
        oldRotation = headBone.rotation;
        oldLeftEyeRotation = leftEyeBone.rotation;
        oldRightEyeRotation = rightEyeBone.rotation;
        overrideCamera = camera;
        this.touchPanel = touchPanel;
    }

    public void StartFollow()
    {
        start = true;
    }

    public void StopFollow()
    {
        start = false;
    }

    public void StartLookAtTarget(Transform target)
    {
        this.target = target;
        lookAtTarget = true;
    }

    public void StopLookAtTarget()
    {
        lookAtTarget = false;
    }

    public bool IsLookAtTarget()
    {
        return lookAtTarget;
    }

    void LookAtTarget()
    {
        // Restoring the last result undoes this frame's animation on these bones, so each step
        // continues from where the bones were left.
        headBone.rotation = oldRotation;
        leftEyeBone.rotation = oldLeftEyeRotation;
        rightEyeBone.rotation = oldRightEyeRotation;

        if (!isMoving)
        {
            isMoving = true;
        }

        if (canHeadMove)
        {
            // The head turns before the eyes because the eye limit is measured from the head's new
            // forward.
            HeadTurnTorwards(target.position);
        }

        LeftEyeTurnTorwards(target.position);
        RightEyeTurnTorwards(target.position);

        oldRotation = headBone.rotation;
        oldLeftEyeRotation = leftEyeBone.rotation;
        oldRightEyeRotation = rightEyeBone.rotation;
    }

    void FollowMouse()
    {
        headBone.rotation = oldRotation;
        leftEyeBone.rotation = oldLeftEyeRotation;
        rightEyeBone.rotation = oldRightEyeRotation;

        if (!isMoving)
        {
            isMoving = true;
        }

        Vector3 mouseDir = GetMouseDirection();

        if (canHeadMove)
        {
            HeadTurnTorwards(mouseDir);
        }

        LeftEyeTurnTorwards(mouseDir);
        RightEyeTurnTorwards(mouseDir);

        oldRotation = headBone.rotation;
        oldLeftEyeRotation = leftEyeBone.rotation;
        oldRightEyeRotation = rightEyeBone.rotation;
    }

    void MoveBack()
    {
        headBone.rotation = oldRotation;
        leftEyeBone.rotation = oldLeftEyeRotation;
        rightEyeBone.rotation = oldRightEyeRotation;

        if (canHeadMove)
        {
            // The goal point is one unit along the animated forward, so each bone steps back
            // toward the animation's direction.
            HeadTurnTorwards(headBackDir + headBone.position);
        }

        LeftEyeTurnTorwards(leftEyeBackDir + leftEyeBone.position);
        RightEyeTurnTorwards(rightEyeBackDir + rightEyeBone.position);

        oldRotation = headBone.rotation;
        oldLeftEyeRotation = leftEyeBone.rotation;
        oldRightEyeRotation = rightEyeBone.rotation;
    }

    void HeadTurnTorwards(Vector3 target)
    {
        // Example: headSpeed 1 at 60 frames per second allows about 0.0167 rad, near one degree,
        // per frame; eyes at speed 3 allow about three degrees.
        Vector3 TargetDir = GetHeadRotateDirection(target - headBone.position);
        if (Vector3.Angle(TargetDir, headBackDir) < maxHeadAngle)
        {
            headBone.LookAt(TargetDir + headBone.position);
        }
        else
        {
            headBone.LookAt(HeadRotateAngleLimit(TargetDir) + headBone.position);
        }
    }

    void LeftEyeTurnTorwards(Vector3 target)
    {
        Vector3 TargetDir = GetLeftEyesRotateDirection(target - leftEyeBone.position);
        // Eyes are limited relative to the head's forward, so maxEyeAngle bounds how far they look
        // away from the face.
        if (Vector3.Angle(TargetDir, headBone.forward) < maxEyeAngle)
        {
            leftEyeBone.LookAt(TargetDir + leftEyeBone.position);
        }
        else
        {
            leftEyeBone.LookAt(EyeRotateAngleLimit(TargetDir,headBone.forward) + leftEyeBone.position);
        }
    }

    void RightEyeTurnTorwards(Vector3 target)
    {
        Vector3 TargetDir = GetRightEyesRotateDirection(target - rightEyeBone.position);
        if (Vector3.Angle(TargetDir, headBone.forward) < maxEyeAngle)
        {
            rightEyeBone.LookAt(TargetDir + rightEyeBone.position);
        }
        else
        {
            rightEyeBone.LookAt(EyeRotateAngleLimit(TargetDir,headBone.forward) + rightEyeBone.position);
        }
    }

    Vector3 HeadRotateAngleLimit(Vector3 targetDir)
    {
        float angle = Vector3.Angle(targetDir, headBackDir);
        // Lerp clamps t to 0..1; e.g. a limit of 90 and an angle of 120 give t = 0.75, a
        // straight-line blend three quarters of the way from the reference to the goal direction.
        Vector3 result = Vector3.Lerp(headBackDir, targetDir, maxHeadAngle / angle);
        return result;
    }

    Vector3 EyeRotateAngleLimit(Vector3 targetDir,Vector3 backDir)
    {
        float angle = Vector3.Angle(targetDir, backDir);
        Vector3 result = Vector3.Lerp(backDir, targetDir, maxEyeAngle / angle);
        return result;
    }

    Vector3 GetMouseDirection()
    {
        // Takes the hit on touchPanel among all colliders on the ray, ignoring anything in front
        // of it; with no hit the bones turn toward the camera position.
        Ray ray = overrideCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit[] hits = Physics.RaycastAll(ray);
        foreach (RaycastHit hit in hits)
        {
            if (hit.collider == touchPanel)
            {
                return hit.point;
            }
        }

        return overrideCamera.transform.position;
    }

    Vector3 CaculateNormalVector(Vector3 frontDir, Vector3 newDir)
    {
        Vector3 result;
        // Components of the cross product frontDir × newDir, matching Vector3.Cross(frontDir,
        // newDir).
        result.x = frontDir.y * newDir.z - newDir.y * frontDir.z;
        result.y = frontDir.z * newDir.x - newDir.z * frontDir.x;
        result.z = frontDir.x * newDir.y - newDir.x * frontDir.y;
        return result;
    }

    Vector3 GetHeadRotateDirection(Vector3 direction)
    {
        float stepAngle = headSpeed * Time.deltaTime;
        // A maxMagnitudeDelta of 0 keeps the length of the bone's forward, so the result stays a
        // unit direction.
        Vector3 result = Vector3.RotateTowards(headBone.forward, direction, stepAngle, 0);
        return result;
    }

    Vector3 GetLeftEyesRotateDirection(Vector3 direction)
    {
        float stepAngle = eyesSpeed * Time.deltaTime;
        Vector3 result = Vector3.RotateTowards(leftEyeBone.forward, direction, stepAngle, 0);
        return result;
    }

    Vector3 GetRightEyesRotateDirection(Vector3 direction)
    {
        float stepAngle = eyesSpeed * Time.deltaTime;
        Vector3 result = Vector3.RotateTowards(rightEyeBone.forward, direction, stepAngle, 0);
        return result;
    }

}
