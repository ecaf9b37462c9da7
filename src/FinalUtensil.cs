/*
 * Base for utensils used in the final scene. On Awake it subscribes to the required input
 * detector's touch event and forwards each touch as OnFinalSceneTouched. Subclasses supply scene
 * start, pause and completion, the camera point, ingredient handling and colliders. Starting and
 * stopping the condiment scene go to the first Condiments component among its children.
 */
using UnityEngine;

[RequireComponent(typeof(UnityInputDetectorBehaviour))]
public abstract class FinalUtensil : MonoBehaviour
{
	#region Delegates
	public delegate void FinalSceneHandler();
	#endregion

	#region Events
	public event FinalSceneHandler OnFinalSceneTouched;
	#endregion
	
	void Awake()
	{
		GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
	}

	public abstract void FinalSceneStart();

	public abstract void FinalScenePaused();

	public abstract void FinalUtensilDone();

	public abstract Transform GetCameraPoint();
	
	public virtual bool HasIngredientIn()
	{
		return false;
	}

	public virtual void OnTouch(UnityInputDetectorTouch touch)
	{
		// The null check skips raising the event when nothing has subscribed.
		if (OnFinalSceneTouched != null)
		{
			OnFinalSceneTouched();
		}
	}

	public virtual void StartCondimentScene()
	{
		GetComponentInChildren<Condiments>().StartCondimentScene();
	}

	public virtual void StopCondimentScene()
	{
		GetComponentInChildren<Condiments>().StopCondimentScene();
	}

	public abstract void AddIngredient(IngredientBase anIngredient);

	public abstract void ActivateCollider();

	public abstract void DesactivateCollider();

	public abstract Vector3 GetIngredientLabelPosition();
}
