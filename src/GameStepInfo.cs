/*
 * Holds a step's id and up to three cameras, and on every gizmo draw layers them by depth: the
 * behind camera at 0 clearing to skybox, the main camera at 1 and the front camera at 2 clearing
 * only depth; outside play mode enableEditorCameras sets whether each is enabled.
 */
using UnityEngine;

public class GameStepInfo : MonoBehaviour {
	public int id;
	public Camera camera;
	public Camera frontCamera;
	public Camera behindCamera;
	public bool doTransition = true;
	public bool enableEditorCameras = true;

	void Start () {
	}
	
	void OnDrawGizmos () {	
		if (behindCamera != null) {
			behindCamera.enabled = Application.isPlaying ? behindCamera.enabled : enableEditorCameras; 
			behindCamera.depth = 0;
			behindCamera.clearFlags = CameraClearFlags.Skybox;
		}
		
		if (camera != null) {
			camera.enabled = Application.isPlaying ? camera.enabled : enableEditorCameras;
			camera.depth = 1;
			camera.clearFlags = CameraClearFlags.Depth;
		}

		if (frontCamera != null) {
			frontCamera.enabled = Application.isPlaying ? frontCamera.enabled : enableEditorCameras;
			frontCamera.depth = 2;
			frontCamera.clearFlags = CameraClearFlags.Depth;
		}
	}

}
