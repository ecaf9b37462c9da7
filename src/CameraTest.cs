/*
 * Each frame, an M key hit passes the main camera and targetCamera to CameraHelper.
 */
using UnityEngine;

public class CameraTest : MonoBehaviour {
	
	public Camera targetCamera;
	
	void Start () {
	
	}
	
	void Update () {

		if (EditorKeyTester.OnKeyCode(KeyCode.M))
		{
			CameraHelper.MoveCameraGradually(Camera.main, targetCamera, 3);
		}
	}
}
