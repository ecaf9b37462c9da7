using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves the game from scene to scene. A scene of a loaded level is entered at once: initialized,
/// the main camera brought to its start camera, then started (after the camera arrives, for a
/// gradual transition). A scene whose level is not loaded is loaded through AsianKitchenLoader;
/// the loader animation goes to it again once the level is in (and finding it not there, as on a
/// page of the cross-promotion kit, leaves the game in no scene).
/// </summary>
public class SceneStepManager
{
	/// <summary>
	/// Seconds a gradual transition takes.
	/// </summary>
	private const float gradualTransitionTime = 1f;

	private static List<AsianKitchenScene> scenes = new List<AsianKitchenScene>();
	private static SceneType currentSceneType = SceneType.Undefined;
	private static SceneType previousSceneType = SceneType.Undefined;
	/// <summary>
	/// Scene waiting for the camera to arrive before it starts.
	/// </summary>
	private static AsianKitchenScene sceneToStart;

	public static void RegisterScene(AsianKitchenScene scene)
	{
		if (!scenes.Contains(scene))
		{
			scenes.Add(scene);
		}
	}

	public static void RemoveScene(AsianKitchenScene scene)
	{
		scenes.Remove(scene);
	}

	public static AsianKitchenScene GetSceneByType(SceneType sceneType)
	{
		foreach (AsianKitchenScene scene in scenes)
		{
			if (scene != null && scene.sceneType == sceneType)
			{
				return scene;
			}
		}
		return null;
	}

	public static SceneType GetCurrentSceneType()
	{
		return currentSceneType;
	}

	public static SceneType GetPreviousSceneType()
	{
		return previousSceneType;
	}

	public static void GoToScene(SceneType sceneType)
	{
		GoToScene(sceneType, TransitionType.Directly);
	}

	public static void GoToScene(SceneType sceneType, TransitionType transition)
	{
		AsianKitchenScene scene = GetSceneByType(sceneType);
		if (scene == null)
		{
			// While a load runs the loader enters the scene it loaded; a level without it (a page
			// of the cross-promotion kit) is kept, not loaded over, and holds no scene of the game.
			if (CustomLoader.IsAllLoadingDone())
			{
				AsianKitchenLoader.LoadScene(sceneType);
			}
			else
			{
				previousSceneType = currentSceneType;
				currentSceneType = SceneType.None;
			}
			return;
		}

		// A scene still waiting for its camera is dropped: the game has moved on.
		if (sceneToStart != null)
		{
			CameraHelper.OnCameraMoveFinish -= OnCameraMoveFinish;
			sceneToStart = null;
		}

		previousSceneType = currentSceneType;
		currentSceneType = sceneType;
		scene.InitializeScene();

		Camera mainCamera = Camera.main;
		Camera startCamera = scene.GetStartCamera();
		if (mainCamera == null || startCamera == null)
		{
			scene.StartScene();
		}
		else if (transition == TransitionType.Gradually)
		{
			sceneToStart = scene;
			CameraHelper.OnCameraMoveFinish += OnCameraMoveFinish;
			CameraHelper.MoveCameraGradually(mainCamera, startCamera, gradualTransitionTime);
		}
		else
		{
			CameraHelper.MoveCameraDirectly(mainCamera, startCamera);
			scene.StartScene();
		}
	}

	private static void OnCameraMoveFinish()
	{
		CameraHelper.OnCameraMoveFinish -= OnCameraMoveFinish;
		AsianKitchenScene scene = sceneToStart;
		sceneToStart = null;
		if (scene != null)
		{
			scene.StartScene();
		}
	}
}
