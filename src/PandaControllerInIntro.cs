/*
 * Resets the shared panda for the intro. It stops animations and tweens, places the panda, sets up
 * head tracking with the given camera and plane, and destroys any leftover dish. It then adds its
 * own idle picker and a firecracker reaction. The collider is enabled and then disabled again
 * during setup, and stays off until EnableSayingHello. OnDestroy removes only the idle handler;
 * the firecracker handler goes only through RemoveEvents.
 */
using UnityEngine;

public class PandaControllerInIntro : MonoBehaviour
{
	[SerializeField]
	private Transform pandaInitialPosition;
	[SerializeField]
	private Transform lookAtPosition;
	[SerializeField]
	private Collider lookAtPlane;
	[SerializeField]
	private Camera lookAtCamera;

	private Panda panda;

	void OnDestroy()
	{
		if(panda != null)
		{
			panda.PandaShowIdle -= PandaShowIdle;
		}
	}

	public void InitializeInIntroScene()
	{
		InitializeZenletix();
	}

	private void InitializeZenletix()
	{
		panda = Panda.GetInstance();
		panda.collider.enabled = true;
		panda.StopAllAnimation();
		LeanTween.cancel(panda.gameObject);
		iTween.Stop(panda.gameObject);
		panda.transform.position = pandaInitialPosition.position;
		panda.transform.rotation = pandaInitialPosition.rotation;
		panda.InitializeHeadController(lookAtCamera, lookAtPlane);
		panda.StartEyeFollowFinger();
		panda.StartLookAtTarget(lookAtPosition);
		if(DishBase.GetInstance() != null)
		{
			Destroy(DishBase.GetInstance().gameObject);
		}
		panda.PandaShowIdle += PandaShowIdle;
		FirecrackersController.OnStartFiring += OnStartFiringFirecrackers;
		panda.collider.enabled = false;
		panda.SetPandaState(PandaState.InEatingScene);
	}

	private void PandaShowIdle()
	{
		ShowIdleInIntro();
	}

	private void ShowIdleInIntro()
	{
		// Values below 8 play idle, 8 plays idleRandom1, and anything higher plays idleRandom2, so
		// plain idle is by far the most common.
		int rand = Mathf2.BetterRandomInt(0, 9);
		string animationName;
		if(rand < 8)
		{
			animationName = PandaAnimations.idle;
		}
		else if(rand < 9)
		{
			animationName = PandaAnimations.idleRandom1;
		}
		else
		{
			animationName = PandaAnimations.idleRandom2;
		}
		panda.PlayPandaAnimation(animationName);
	}

	private void OnStartFiringFirecrackers()
	{
		ShowScared();
	}

	public void RemoveEvents()
	{
		FirecrackersController.OnStartFiring -= OnStartFiringFirecrackers;
	}

	public void EnableSayingHello()
	{
		panda.collider.enabled = true;
	}

	private void ShowScared()
	{
		// Plays the reaction at 0.8 speed. GetAnimationTime would still report its length at speed
		// 1.
		panda.PlayPandaAnimation(PandaAnimations.fireworksReaction, .8F);
	}
}
