using UnityEngine;

/// <summary>
/// Turns the panda's eyes toward the finger while following, or else toward a target. The finger
/// is taken on the touch panel's plane, as seen by the given camera.
/// </summary>
public class PandaEyeFollow : MonoBehaviour
{
	public Transform[] eyes;

	private Camera followCamera;
	private Collider touchPanel;
	private bool following;
	private Transform lookAtTarget;

	public void Initialization(Camera camera, Collider touchPanel)
	{
		followCamera = camera;
		this.touchPanel = touchPanel;
		lookAtTarget = null;
	}

	public void StartFollow()
	{
		following = true;
	}

	public void StopFollow()
	{
		following = false;
	}

	public void EnableLookAtTarget(Transform target)
	{
		lookAtTarget = target;
	}

	public void DisableLookAtTarget()
	{
		lookAtTarget = null;
	}

	/// <summary>
	/// After animation has posed the eyes; a held finger wins over the target.
	/// </summary>
	private void LateUpdate()
	{
		if (following && followCamera != null && touchPanel != null && Input.GetMouseButton(0))
		{
			LookAt(GetFingerPoint());
		}
		else if (lookAtTarget != null)
		{
			LookAt(lookAtTarget.position);
		}
	}

	private Vector3 GetFingerPoint()
	{
		Vector3 screenPoint = Input.mousePosition;
		screenPoint.z = followCamera.WorldToScreenPoint(touchPanel.bounds.center).z;
		return followCamera.ScreenToWorldPoint(screenPoint);
	}

	private void LookAt(Vector3 point)
	{
		foreach (Transform eye in eyes)
		{
			eye.LookAt(point);
		}
	}
}
