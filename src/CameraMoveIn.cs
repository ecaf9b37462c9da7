using UnityEngine;

/// <summary>
/// Tells the eating level that the camera has moved in: while it lives, each gradual camera move
/// that arrives raises OnCameraMovedIn.
/// </summary>
public class CameraMoveIn : MonoBehaviour
{
	public delegate void CameraMovedInHandler();
	public static event CameraMovedInHandler OnCameraMovedIn;

	private void OnEnable()
	{
		CameraHelper.OnCameraMoveFinish += OnCameraMoveFinish;
	}

	private void OnDisable()
	{
		CameraHelper.OnCameraMoveFinish -= OnCameraMoveFinish;
	}

	private void OnCameraMoveFinish()
	{
		if (OnCameraMovedIn != null)
		{
			OnCameraMovedIn();
		}
	}
}
