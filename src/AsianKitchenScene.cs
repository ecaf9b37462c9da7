using UnityEngine;

/// <summary>
/// One step of the game (intro, eating room, table, fridge, kitchen, a utensil, a dish...). It
/// registers with SceneStepManager while it lives; SceneStepManager initializes it, brings the
/// main camera to its start camera and starts it.
/// </summary>
public class AsianKitchenScene : MonoBehaviour
{
	public delegate void SceneHandler();
	/// <summary>
	/// Raised when the scene is destroyed (its level unloaded), so handlers on the shared UI can be
	/// removed.
	/// </summary>
	public event SceneHandler OnBeingDestroyed;

	public SceneType sceneType;
	/// <summary>
	/// Where the main camera stands in this scene.
	/// </summary>
	public Camera startCamera;

	protected void Awake()
	{
		SceneStepManager.RegisterScene(this);
	}

	protected void OnDestroy()
	{
		if (OnBeingDestroyed != null)
		{
			OnBeingDestroyed();
		}
		SceneStepManager.RemoveScene(this);
	}

	public virtual void InitializeScene()
	{
	}

	public virtual void StartScene()
	{
	}

	public Camera GetStartCamera()
	{
		return startCamera;
	}
}
