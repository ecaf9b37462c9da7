/*
 * A single panda character that stays loaded across scene loads and that scene controllers drive
 * from outside. GetInstance loads the "prefab/Panda" resource on its first call, keeps it across
 * scene loads and hooks up its touch input. Controllers call PlayPandaAnimation,
 * MoveThroughIwteenPath and the head-controller methods. They subscribe to PandaShowIdle to pick
 * their own idle clip and to OnPandaMoveFinish to learn which named path just ended. Update calls
 * ShowIdle whenever no clip is playing, so the idle handler runs again each time a clip ends.
 */
using UnityEngine;

public class Panda : MonoBehaviour
{
	public delegate void PandaMoveHandler(string pathName);
	public event PandaMoveHandler OnPandaMoveFinish;

	public delegate void PandaHandler();
	public event PandaHandler PandaShowIdle;

	public Transform leftHand;
	public Transform rightHand;
	public Transform headPosition;
	public Transform containerPosition;
	public Transform dishPosition;
	public Transform pocketPosition;
	public float moveSpeed = 4F;

	/// <summary>
	/// The one Panda kept alive; Start destroys any other Panda whose Start runs while a different
	/// one is stored here.
	/// </summary>
	private static Panda instance;
	private Animation modelAnimation;
	private AudioSource[] audioSources;
	private PandaEyeFollow headController;
	private PandaState state = PandaState.None;

	/// <summary>
	/// GetInstance stores the new Panda before its Start runs, so that copy passes this check. A
	/// Panda that is not the stored one destroys itself and removes its touch handler.
	/// </summary>
	void Start()
	{
		if(instance != this)
		{
			Destroy(this.gameObject);
			enabled = false;
			GetComponent<UnityInputDetectorBehaviour>().OnTouch -= OnTouch;
		}
	}

	void OnDestroy()
	{
		if(instance == this)
		{
			instance = null;
		}
	}

	/// <summary>
	/// Whenever the last clip has ended, this asks for a new idle clip. This is what makes the
	/// subscribed idle handlers run over and over.
	/// </summary>
	void Update()
	{
		if(!modelAnimation.isPlaying)
		{
			ShowIdle();
		}
	}

	public static Panda GetInstance()
	{
		if(instance == null)
		{
			instance = InstantiatePanda();
		}
		return instance;
	}

	private static Panda InstantiatePanda()
	{
		GameObject basePandaModel = Resources.Load<GameObject>("prefab/Panda");
		GameObject pandaInstance = Instantiate(basePandaModel) as GameObject;
		Panda panda = pandaInstance.GetComponent<Panda>();
		DontDestroyOnLoad(pandaInstance);
		panda.InitializePanda();
		return panda;
	}

	/// <summary>
	/// Must run before Update, OnTouch or any animation call, because those read modelAnimation and
	/// audioSources. InstantiatePanda calls it right after the prefab is created. The collider
	/// starts disabled, and scene controllers turn it on and off.
	/// </summary>
	private void InitializePanda()
	{
		modelAnimation = GetComponentInChildren<Animation>();
		collider.enabled = false;
		audioSources = GetComponentsInChildren<AudioSource>();
		headController = GetComponent<PandaEyeFollow>();

		GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
	}

	/// <summary>
	/// A touch reacts only while one of the four idle clips plays, so running actions are not cut
	/// off. Random.Range(0, 2) with int arguments returns 0 or 1: 0 picks the first clip of the
	/// pair and 1 the second. Scenes not listed keep "idle", and then nothing plays.
	/// </summary>
	private void OnTouch(UnityInputDetectorTouch touch)
	{
		if(IsPlaying(PandaAnimations.idle) || IsPlaying(PandaAnimations.cookingIdle)
           || IsPlaying(PandaAnimations.idleRandom1) || IsPlaying(PandaAnimations.idleRandom2))
		{
			string touchAnimationName = PandaAnimations.idle;
			switch(SceneStepManager.GetCurrentSceneType())
			{
			case SceneType.Start:
				touchAnimationName = PandaAnimations.hello;
				break;
			case SceneType.SushiScene:
				int rand = Random.Range(0, 2);
				if(rand < 1)
				{
					touchAnimationName = PandaAnimations.surprised;
				}
				else
				{
					touchAnimationName = PandaAnimations.cookingTouch;
				}
				break;
			case SceneType.EatingScene:
				int rand2 = Random.Range(0, 2);
				if(rand2 < 1)
				{
					touchAnimationName = PandaAnimations.look;
				}
				else
				{
					touchAnimationName = PandaAnimations.touch;
				}
				break;
			case SceneType.CookingScene:
				int rand3 = Random.Range(0, 2);
				if(rand3 < 1)
				{
					touchAnimationName = PandaAnimations.cookingPoking;
				}
				else
				{
					touchAnimationName = PandaAnimations.cookingSmell;
				}
				break;
			default:
				break;
			}
			if(touchAnimationName != PandaAnimations.idle)
			{
				PlayPandaAnimation(touchAnimationName);
			}
		}
	}

	public void MoveToTargetDirectly(Transform target)
	{
		this.transform.position = target.position;
		this.transform.rotation = target.rotation;
	}

	/// <summary>
	/// Moves along the named path at moveSpeed with linear easing, turned to face along the path.
	/// When the path ends, iTween calls OnMoveThroughIwteenPathFinish on this object with the path
	/// name. The walk clip is chosen from the current state.
	/// </summary>
	public void MoveThroughIwteenPath(string pathName)
	{
		iTween.MoveTo(gameObject, iTween.Hash
		              (
			"easetype", iTween.EaseType.linear,
			"path", BetterItweenPath.GetPath(pathName),
			"speed", moveSpeed,
			"orienttopath", true,
			"lookahead", 0.1F,
			"oncomplete", "OnMoveThroughIwteenPathFinish",
			"oncompleteparams", pathName)
		              );

		PlayWalkAnimation();
	}

	/// <summary>
	/// Idle is started before the event fires, so a listener that plays another clip replaces it.
	/// </summary>
	private void OnMoveThroughIwteenPathFinish(string pathName)
	{
		ShowIdle();
		if(OnPandaMoveFinish != null)
		{
			OnPandaMoveFinish(pathName);
		}
	}

	public bool IsPlaying(string animationName)
	{
		return modelAnimation.IsPlaying(animationName);
	}

	private void PlayWalkAnimation()
	{
		if(state == PandaState.WithContainer)
		{
			PlayPandaAnimation(PandaAnimations.walkBasket);
		}
		else if(state == PandaState.ServeDish)
		{
			PlayPandaAnimation(PandaAnimations.serve);
		}
		else
		{
			PlayPandaAnimation(PandaAnimations.walk);
		}
	}

	/// <summary>
	/// The listed clips start at once with Play; every other clip blends in with CrossFade. Sounds
	/// stop first so only the new clip's sound is heard. Speed is set on every call, so a call
	/// without it puts the clip back to 1.
	/// </summary>
	public void PlayPandaAnimation(string animationName, float speed = 1F)
	{
		StopAllSound();
		modelAnimation[animationName].speed = speed;
		if(animationName == PandaAnimations.cookingIdle
		   ||animationName == PandaAnimations.idleBasket
		   ||animationName == PandaAnimations.idleRandom1
		   ||animationName == PandaAnimations.idleRandom2
		   ||animationName == PandaAnimations.idle
		   ||animationName == PandaAnimations.wave
		   ||animationName == PandaAnimations.bye
		   ||animationName == PandaAnimations.hello
		   ||animationName == PandaAnimations.putDishOnTheTable)
		{
			modelAnimation.Play(animationName);
		}
		else
		{
			modelAnimation.CrossFade(animationName);
		}
		PlaySound(animationName);
	}

	private void ShowHappy()
	{
		// Random.Range(0, 1000) yields 0 to 999. Values 501 to 999 (499 of them) pick proud, and 0
		// to 500 pick happy.
		int rand = Random.Range(0, 1000);
		if(rand > 500)
		{
			PlayPandaAnimation(PandaAnimations.proud);
		}
		else
		{
			PlayPandaAnimation(PandaAnimations.happy);
		}
	}

	public void SetPandaState(PandaState state)
	{
		this.state = state;
	}

	private void PlayTouchAnimationRandomly(string[] animations)
	{
		// The index runs from 0 to Length - 1, so the array must hold at least one name.
		int rand = Random.Range(0, animations.Length);
		PlayPandaAnimation(animations[rand]);
	}

	/// <summary>
	/// When any scene controller has subscribed, the subscribers alone choose the idle clip;
	/// otherwise the plain "idle" clip plays.
	/// </summary>
	public void ShowIdle()
	{
		if(PandaShowIdle != null)
		{
			PandaShowIdle();
		}
		else
		{
			PlayPandaAnimation("idle");
		}
	}

	private void PlaySound(string name)
	{
		foreach(AudioSource source in audioSources)
		{
			// Each source's GameObject name is compared with the clip name, both lowercased. Only
			// the first match plays.
			if(source.name.ToLower() == name.ToLower())
			{
				source.Play();
				return;
			}
		}
	}

	public void StopAllSound()
	{
		foreach(AudioSource source in audioSources)
		{
			source.Stop();
		}
	}

	public void StopAllAnimation()
	{
		modelAnimation.Stop();
	}

	public void InitializeHeadController(Camera camera, Collider plane)
	{
		headController.Initialization(camera, plane);
	}

	public void StartEyeFollowFinger()
	{
		headController.StartFollow();
	}

	public void StopEyeFollowFinger()
	{
		headController.StopFollow();
	}

	public void StartLookAtTarget(Transform target)
	{
		headController.EnableLookAtTarget(target);
	}

	public void StopLookAtTarget()
	{
		headController.DisableLookAtTarget();
	}

	/// <summary>
	/// Returns the clip length in seconds at speed 1; a speed set in PlayPandaAnimation is not
	/// taken into account.
	/// </summary>
	public float GetAnimationTime(string name)
	{
		return modelAnimation[name].clip.length;
	}
}
