using UnityEngine;

/// <summary>
/// The sushi kitchen. Its steps are children of the scene and report back here when they finish;
/// each finished step starts the next one: 1 rice and seaweed, 2 ingredients, 3 rolling, 4 cutting,
/// 4f pieces onto the plate, 5 condiments. After step 5 the dish is served in the eating scene.
/// </summary>
public class SushiScene : AsianKitchenScene
{
	/// <summary>
	/// Seconds a step's camera move takes.
	/// </summary>
	[SerializeField]
	private float cameraMoveTime = 1f;

	/// <summary>
	/// Seconds from the end of step 5 to leaving the scene. Sushi shrinks the plate two seconds
	/// after the condiments, so the scene stays a little longer than that.
	/// </summary>
	[SerializeField]
	private float leaveDelay = 3f;

	private GameObject cameraMoveCaller;
	private string cameraMoveName;

	private void Start()
	{
		OnBeingDestroyed += StopWaitingForCamera;
	}

	public override void InitializeScene()
	{
	}

	public override void StartScene()
	{
		Step1 step1 = GetComponentInChildren<Step1>();
		step1.EnableSeaWeedAndRiceDrag();
		step1.RiceAndSeaweedShowHint();
	}

	#region steps
	public void Step1Finished()
	{
		GetComponentInChildren<Step2>().InitializeStep();
	}

	public void Step2Finished()
	{
		GetComponentInChildren<Step2>().FinishStep();
		GetComponentInChildren<Step3>().InitializeStep();
	}

	public void Step3Finished()
	{
		GetComponentInChildren<Step3>().StepFinished();
		GetComponentInChildren<Step4>().InitializeStep();
	}

	public void Step4Finished()
	{
		GetComponentInChildren<Step4f>().InitializeStep();
	}

	public void Step4fFinished()
	{
		GetComponentInChildren<Step5>().InitializeStep();
	}

	public void Step5Finished()
	{
		Invoke("GoToEatingScene", leaveDelay);
	}
	#endregion

	/// <summary>
	/// Moves the main camera to the given camera; on arrival the caller gets OnCameraReady with
	/// moveName. A new move replaces a pending one, so only the last caller is told.
	/// </summary>
	public void MoveCameraTo(Camera targetCamera, GameObject caller, string moveName)
	{
		cameraMoveCaller = caller;
		cameraMoveName = moveName;
		CameraHelper.OnCameraMoveFinish -= OnCameraMoveFinish;
		CameraHelper.OnCameraMoveFinish += OnCameraMoveFinish;
		CameraHelper.MoveCameraGradually(Camera.main, targetCamera, cameraMoveTime);
	}

	private void OnCameraMoveFinish()
	{
		CameraHelper.OnCameraMoveFinish -= OnCameraMoveFinish;
		// Not every step listens for its arrival (Step2 does not).
		cameraMoveCaller.SendMessage("OnCameraReady", cameraMoveName, SendMessageOptions.DontRequireReceiver);
	}

	private void StopWaitingForCamera()
	{
		// The camera event is static; a scene unloaded mid move must not be called back.
		CameraHelper.OnCameraMoveFinish -= OnCameraMoveFinish;
	}

	private void GoToEatingScene()
	{
		SceneStepManager.GoToScene(SceneType.EatingScene, TransitionType.Directly);
	}
}
