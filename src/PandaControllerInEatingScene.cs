/*
 * Drives the shared panda in the eating and eating-table scenes. Initialize gets the panda,
 * subscribes to its move-finish and idle events, and sets speed, scale and collider. It then
 * places or walks the panda according to the previous scene. Serving runs TakeDishInHand, then
 * ServaDish. When the "pandaservedish" path ends, the dish is put down and 1.5 s later the panda
 * walks back on "pandamoveback". OnPandaMoveFinish dispatches on these path names. Home and
 * Android back buttons are turned off during transitions and turned back on by delayed Invoke
 * calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class PandaControllerInEatingScene : MonoBehaviour
{
	public Transform pandaStandPosition;
	public Transform serveDishPosition;
	public Transform nearTablePosition;
	public Vector3 scaleInEatingScene;
	public EatingSceneDoor innerDoor;
	public EatingSceneDoor outerDoor;
	public Collider eyeFollowPanel;
	[SerializeField]
	private float pandaSpeedInEatingScene = 2F;

	private Panda panda;

	private static Dictionary<string, int> lastCombination;
	private static Dictionary<string, int> currentCombination;

	/// <summary>
	/// Also subscribed to EatingTableScene.OnAnimalLeave, so the handlers are also removed when the
	/// animal leaves. Removing a handler that is already gone has no effect, so running this twice
	/// does no harm.
	/// </summary>
	void OnDestroy()
	{
		if(panda != null)
		{
			panda.OnPandaMoveFinish -= OnPandaMoveFinish;
			panda.PandaShowIdle -= PandaShowIdle;
			EatingTableScene.OnAnimalLeave -= OnDestroy;
		}
	}

	public void Initialize()
	{
		panda = Panda.GetInstance();
		panda.OnPandaMoveFinish += OnPandaMoveFinish;
		panda.PandaShowIdle += PandaShowIdle;
		panda.moveSpeed = pandaSpeedInEatingScene;
		panda.collider.enabled = true;
		panda.transform.localScale = scaleInEatingScene;
		// Cancels any path the persistent panda was still following from the previous scene.
		iTween.Stop(panda.gameObject);

		SceneType previousSceneType = SceneStepManager.GetPreviousSceneType();
		// Coming back from the table scene, the panda walks to the door after 2 s. From Start or
		// None it jumps to the stand position. From any other scene it stays where it is and plays
		// idle.
		if(previousSceneType == SceneType.EatingTableScene)
		{
			Invoke("PandaGoToDoor", 2F);
		}
		else
		{
			panda.PlayPandaAnimation(PandaAnimations.idle);
			if(previousSceneType == SceneType.Start || previousSceneType == SceneType.None)
			{
				panda.MoveToTargetDirectly(pandaStandPosition);
			}
		}
		panda.InitializeHeadController(Camera.main, eyeFollowPanel);
		if(SceneStepManager.GetCurrentSceneType() == SceneType.EatingTableScene)
		{
			LookAtAnimal();
		}
		else if(SceneStepManager.GetCurrentSceneType() == SceneType.EatingScene)
		{
			panda.StartLookAtTarget(Camera.main.transform);
		}
		// The handler stops the look-at once the camera has moved in, then unsubscribes itself.
		CameraMoveIn.OnCameraMovedIn += OnCameraMoveFinish;
		panda.StartEyeFollowFinger();
		EatingTableScene.OnAnimalLeave += OnDestroy;
		DisableHomeButton();
		Invoke("EnableHomeButton", 1.5F);
	}

	public void InitializeOnBackButtonFromKitchen()
	{
		panda.StopEyeFollowFinger();
		panda.StopLookAtTarget();
		TurnToAnimal();
	}

	public void LookAtAnimal()
	{
		panda.StartLookAtTarget(AnimalManager.GetAnimal().head.transform);
	}

	public void SayHelloToAnimal()
	{
		panda.PlayPandaAnimation(PandaAnimations.hello);
		// Float arithmetic left to right: a 3 s clip gives 3 * 2 / 3 = 2 s before the animal
		// reacts.
		float time = panda.GetAnimationTime(PandaAnimations.hello) * 2/3;
		Invoke("AnimalNoticePanda", time);
	}

	private void AnimalNoticePanda()
	{
		EatingSceneObjectHelper.GetInstance().animalController.Interact();
	}

	private void OnCameraMoveFinish()
	{
		panda.StopLookAtTarget();
		CameraMoveIn.OnCameraMovedIn -= OnCameraMoveFinish;
	}

	/// <summary>
	/// Cases match the names passed to MoveThroughIwteenPath; unknown names are ignored. The
	/// collider is off while the dish goes down and turns back on after the walk back.
	/// </summary>
	private void OnPandaMoveFinish(string pathName)
	{
		switch (pathName)
		{
		case "pandaservedish":
			LookAtAnimal();
			PutDishOnTable();
			panda.collider.enabled = false;
			Invoke("PandaGoBack", 1.5F);
			break;
		case "pandamoveback":
			TurnToAnimal();
			panda.collider.enabled = true;
			break;
		case "pandagotoserveposition":
			TurnToAnimal();
			break;
		case "pandagotokitchen":
			GoToKitchenScene();
			break;
		case "pandagobacktodoor":
			TurnToCamera();
			panda.collider.enabled = true;
			break;
		default:
			break;
		}
	}

	public void OnAnimalEatFinish(float dishValue)
	{
	}

	private void PandaShowIdle()
	{
		ShowIdleInEatingScene();
	}

	/// <summary>
	/// Values below 6 play idle, and of those 0 and 1 also call TryToLookAtSomething. Values 6 and
	/// 7 play idleRandom1, and anything higher plays idleRandom2.
	/// </summary>
	private void ShowIdleInEatingScene()
	{
		int rand = Mathf2.BetterRandomInt(0, 9);
		string idle;
		if(rand < 6)
		{
			idle = PandaAnimations.idle;
			if(rand < 2)
			{
				TryToLookAtSomething();
			}
		}
		else if(rand < 8)
		{
			idle = PandaAnimations.idleRandom1;
		}
		else
		{
			idle = PandaAnimations.idleRandom2;
		}
		panda.PlayPandaAnimation(idle);
		float delay = panda.GetAnimationTime(idle);
	}

	private void TryToLookAtSomething()
	{
		Transform lookAtTarget = null;
	}

	private void StopLookAtSomething()
	{
		panda.StopLookAtTarget();
	}

	public void PandaGoToServePosition()
	{
		panda.StopEyeFollowFinger();
		panda.StopLookAtTarget();
		panda.MoveThroughIwteenPath("pandagotoserveposition");
	}

	/// <summary>
	/// The doors open 0.1 s after the walk starts. The idle handler is removed so Panda falls back
	/// to plain "idle" while leaving.
	/// </summary>
	public void PandaGoToKitchen()
	{
		panda.StopEyeFollowFinger();
		panda.MoveThroughIwteenPath("pandagotokitchen");
		Invoke("OpenDoor", 0.1F);
		Invoke("DisableHomeButton", 1.5F);
		panda.PandaShowIdle -= PandaShowIdle;
	}

	public void PandaGoToDoor()
	{
		panda.MoveThroughIwteenPath("pandagobacktodoor");
	}

	private void OpenDoor()
	{
		innerDoor.OpenDoor(true);
		outerDoor.OpenDoor(true);
	}

	private void GoToKitchenScene()
	{
		DisableHomeButton();
		EatingTableScene scene = SceneStepManager.GetSceneByType(SceneType.EatingTableScene) as EatingTableScene;
		scene.GoToKitchenScene();
	}

	private void EnableHomeButton()
	{
		AsianKitchenUI.GetUIButtonByType(UIButtonType.Home).collider.enabled = true;
		AndroidBackButton.backButtonIsEnabled = true;
	}

	private void DisableHomeButton()
	{
		AsianKitchenUI.GetUIButtonByType(UIButtonType.Home).collider.enabled = false;
		AndroidBackButton.backButtonIsEnabled = false;
	}

	public void SetAtTablePosition()
	{
		panda.MoveToTargetDirectly(nearTablePosition);
		panda.SetPandaState(PandaState.InEatingScene);
	}

	/// <summary>
	/// Parenting to dishPosition with a reset local transform makes the dish follow the hand. The
	/// ServeDish state makes the next walk use the serve clip.
	/// </summary>
	public void TakeDishInHand()
	{
		DishBase dish = DishBase.GetInstance();
		dish.DisableCollider();
		panda.SetPandaState(PandaState.ServeDish);
		dish.transform.parent = panda.dishPosition;
		dish.transform.localScale = Vector3.one;
		dish.transform.localRotation = Quaternion.identity;
		dish.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// The panda jumps to serveDishPosition first so the path always starts from the same point.
	/// The eat-finish handler is added here and removed in its first call.
	/// </summary>
	public void ServaDish()
	{
		OpenDoor();
		DishNoticedByAnimal();
		panda.MoveToTargetDirectly(serveDishPosition);
		panda.MoveThroughIwteenPath("pandaservedish");
		Invoke("LookAtAnimal", 0.7F);
		Invoke("EnableHomeButton", 1F);

		AnimalManager.GetAnimal().OnAnimalEatFinish += OnAnimalEatFinish;
	}

	private void DishNoticedByAnimal()
	{
		AnimalManager.GetAnimal().StartLookAtTarget(DishBase.GetInstance().transform);
	}

	/// <summary>
	/// Unsubscribes at once, so only one meal's result is handled. "good" and "bad" both play
	/// happy, "no" plays no, and anything else plays nothing.
	/// </summary>
	private void OnAnimalEatFinish(string reaction)
	{
		AnimalManager.GetAnimal().OnAnimalEatFinish -= OnAnimalEatFinish;
		switch (reaction)
		{
		case "good":
			panda.PlayPandaAnimation(PandaAnimations.happy);
			break;
		case "bad":
			panda.PlayPandaAnimation(PandaAnimations.happy);
			break;
		case "no":
			panda.PlayPandaAnimation(PandaAnimations.no);
			break;
		default:
			break;
		}
	}

	private void PutDishOnTable()
	{
		panda.PlayPandaAnimation(PandaAnimations.putDishOnTheTable);
		DishBase.GetInstance().FlyToTable();
		AnimalManager.GetAnimal().collider.enabled = true;
	}

	private void PandaGoBack()
	{
		panda.SetPandaState(PandaState.InEatingScene);
		panda.MoveThroughIwteenPath("pandamoveback");
		Camera targetCamera = EatingSceneObjectHelper.GetInstance().eatingTableCamera;
		CameraHelper.MoveCameraGradually(Camera.main, targetCamera, 1F);
	}

	/// <summary>
	/// Only the yaw of the direction to the animal is kept (x and z set to 0), so the panda turns
	/// in place without tilting, over 0.5 s. TurnToCamera does the same toward the main camera.
	/// </summary>
	private void TurnToAnimal()
	{
		Vector3 v = AnimalManager.GetAnimal().transform.position - Panda.GetInstance().transform.position;
		Quaternion q1=Quaternion.LookRotation(v);
		Vector3 q2 = q1.eulerAngles;
		q2.x = 0F;
		q2.z = 0F;
		LeanTween.rotate(panda.gameObject, q2, .5F);
	}

	private void TurnToCamera()
	{
		Vector3 v = Camera.main.transform.position - Panda.GetInstance().transform.position;
		Quaternion q1=Quaternion.LookRotation(v);
		Vector3 q2 = q1.eulerAngles;
		q2.x = 0F;
		q2.z = 0F;
		LeanTween.rotate(panda.gameObject, q2, .5F);
	}
}
