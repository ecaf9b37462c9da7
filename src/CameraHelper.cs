using UnityEngine;

/// <summary>
/// Moves a camera to the place and view of another camera (a viewpoint) over some seconds. The
/// mover lives on the moved camera; a new move replaces the one under way.
/// </summary>
public class CameraHelper : MonoBehaviour
{
	public delegate void CameraMoveHandler();
	/// <summary>
	/// Raised each time a gradual move arrives.
	/// </summary>
	public static event CameraMoveHandler OnCameraMoveFinish;

	private Camera target;
	private float duration;
	private float elapsed;
	private Vector3 startPosition;
	private Quaternion startRotation;
	private float startFieldOfView;

	public static void MoveCameraGradually(Camera camera, Camera target, float time)
	{
		CameraHelper mover = camera.GetComponent<CameraHelper>();
		if (mover == null)
		{
			mover = camera.gameObject.AddComponent<CameraHelper>();
		}
		mover.target = target;
		mover.duration = time;
		mover.elapsed = 0f;
		mover.startPosition = camera.transform.position;
		mover.startRotation = camera.transform.rotation;
		mover.startFieldOfView = camera.fieldOfView;
		mover.enabled = true;
	}

	/// <summary>
	/// Puts the camera at the target at once, ending a gradual move under way without its event.
	/// </summary>
	public static void MoveCameraDirectly(Camera camera, Camera target)
	{
		CameraHelper mover = camera.GetComponent<CameraHelper>();
		if (mover != null)
		{
			mover.enabled = false;
		}
		camera.transform.position = target.transform.position;
		camera.transform.rotation = target.transform.rotation;
		camera.fieldOfView = target.fieldOfView;
	}

	private void Update()
	{
		elapsed += Time.deltaTime;
		float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
		// Eases in and out.
		float eased = t * t * (3f - 2f * t);
		Camera camera = GetComponent<Camera>();
		transform.position = Vector3.Lerp(startPosition, target.transform.position, eased);
		transform.rotation = Quaternion.Slerp(startRotation, target.transform.rotation, eased);
		camera.fieldOfView = Mathf.Lerp(startFieldOfView, target.fieldOfView, eased);

		if (t >= 1f)
		{
			enabled = false;
			if (OnCameraMoveFinish != null)
			{
				OnCameraMoveFinish();
			}
		}
	}
}
