/*
 * Drives the bamboo-mat rolling step. Vertical drags, counted only while the step manager reports
 * the step started, play the bamboo, seaweed and rice roll clips at a speed taken from the drag.
 * The roll goes up until the bamboo "roll" clip passes 80%, then must be dragged down below 20%,
 * and touch is dropped at each turn so a new touch is needed. After the first turn the loose
 * seaweed and rice are swapped for one combined object. After two turns, once the clip is near its
 * start, the roll is handed to the sushi and the step ends.
 */
using UnityEngine;

public class BambooMat : MonoBehaviour
{
	[SerializeField]
	private Sushi sushi;

	[SerializeField]
	private Seaweed seaweed;

	[SerializeField]
	private Rice rice;

	[SerializeField]
	private Step3 step3Mananger;

	[SerializeField]
	private ArrowHead arrowHead;

	[SerializeField]
	private GameObject seaweedAndRice;

	[SerializeField]
	private Step1 step1Manager;

	[SerializeField]
	private Texture RiceOutSideTexture;

	[SerializeField]
	private AudioSource rollSound;

	private bool isUp = true;

	private int rollTime;

	private bool onTouch;
	
	private Vector3 lastTouchPoint;

	private float dragSpeed = 0f;

	private bool isAnimationPlaying;

	private Animation seaweedAnimation;
	private Animation riceRollAniamtion;
	private Animation bambooAnimation;

	private bool isTouched;
	private bool isRollDone;

	private void Start()
	{
		seaweedAnimation = seaweed.RollAnimation;
		riceRollAniamtion = rice.riceRollAnimation;
		bambooAnimation = GetComponentInChildren<Animation>();

		UnityInputDetectorBehaviour inputDetector = GetComponent<UnityInputDetectorBehaviour>();
		inputDetector.OnTouch += OnTouch;
		inputDetector.OnTouchRelease += OnTouchRelease;
	}

	private void OnTouch(UnityInputDetectorTouch touch)
	{
		isTouched = true;
		// A touch cancels the idle "ready" clips that PlayHitAnimation starts, so the roll clips
		// can take over.
		riceRollAniamtion.Stop("ready");
		bambooAnimation.Stop("bamboo_ready");
		seaweedAnimation.Stop("seaweed_ready");
		onTouch = true;
		lastTouchPoint = Input.mousePosition;
	}

	private void OnTouchRelease(UnityInputDetectorTouch touch)
	{
		OnTouchRelease();
	}

	private void OnTouchRelease()
	{
		onTouch = false;
	}

	private bool DetectorIfRolling()
	{
		Vector3 currentMousePoint = Input.mousePosition;
		
		if(currentMousePoint.y-lastTouchPoint.y != 0)
		{
			// Speed is vertical pixels per second divided by 500: a 10-pixel move in a 1/60 s
			// frame gives 10 * 60 / 500 = 1.2.
			dragSpeed = (currentMousePoint.y-lastTouchPoint.y)/Time.deltaTime/500;
			// Speeds beyond 15 either way are set to zero, so a jump in pointer position makes the
			// animation hold rather than race.
			if(Mathf.Abs(dragSpeed) > 15f)
			{
				dragSpeed = 0;
			}
			lastTouchPoint = Input.mousePosition;
			
			// A drag counts only in the current direction: upward while rolling up, downward while
			// rolling back.
			if(isUp && (dragSpeed>0))
			{
				return true;
			}
			
			if(!isUp && (dragSpeed<0))
			{
				return true;
			}

			return false;
		}

		return false;
	}

	private void Update()
	{
		if(step3Mananger.GetIsStepStart() && isTouched)
		{
			if(onTouch && DetectorIfRolling())
			{
				PlayRollAnimation(dragSpeed);
				
				if(!rollSound.isPlaying)
				{
					rollSound.Play();
				}
				
				if(isUp)
				{
					// On the way up the sushi receives the roll progress, from 0 to 1, every frame
					// that a drag counts.
					sushi.DisActiveIngredients(bambooAnimation["roll"].normalizedTime);
				}
				
				if(isUp && bambooAnimation["roll"].normalizedTime > 0.8f)
				{
					// Ending the touch here means the downward pass needs a fresh touch.
					isUp = false;
					OnTouchRelease();
					rollTime++;
					if(rollTime == 1)
					{
						seaweed.gameObject.SetActive(false);
						rice.gameObject.SetActive(false);
						// With the seaweed outside, the combined object keeps its own texture.
						// Otherwise it gets the rice-outside texture on its own material instance
						// before it is shown.
						if(step1Manager.GetIsSeaweedOutSide())
						{
							seaweedAndRice.SetActive(true);
						}
						else
						{
							seaweedAndRice.renderer.material.SetTexture("_MainTex", RiceOutSideTexture);
							seaweedAndRice.SetActive(true);
						}
					}
				}
				
				if(!isUp && bambooAnimation["roll"].normalizedTime < 0.2f)
				{
					// isRollDone keeps the idle branch below from pausing the clips, so the bamboo
					// clip plays back at -0.5 toward its start, where the two-turn check finishes
					// the step.
					isRollDone = true;
					AnimationHelper.SetPlaySpeed(bambooAnimation, -0.5f);
					bambooAnimation.Play("roll");
					isUp = true;
					rollTime++;
					OnTouchRelease();
				}
			}
			else
			{
				// When no drag counts, the clips are set to speed 0, which holds them where they
				// are.
				if(!isRollDone)
				{
					rollSound.Stop();
					PlayRollAnimation(0);
				}
			}

			if(rollTime == 2 && bambooAnimation["roll"].normalizedTime < 0.05f)
			{
				seaweedAndRice.transform.parent = sushi.transform;
				onTouch = false;
				collider.enabled = false;
				sushi.RollSushiDone();
				step3Mananger.isStepStart = false;
			}
		}
	}

	private void PlayRollAnimation(float speed)
	{
		if(seaweedAnimation != null)
		{
			AnimationHelper.SetPlaySpeed(seaweedAnimation, speed);
			seaweedAnimation.Play("roll");
		}
		
		if(riceRollAniamtion != null)
		{
			AnimationHelper.SetPlaySpeed(riceRollAniamtion, speed, "rice_roll");
			riceRollAniamtion.Play("rice_roll");
		}
		AnimationHelper.SetPlaySpeed(bambooAnimation, speed);
		bambooAnimation.Play("roll");
	}

	/// <summary>
	/// Plays the idle "ready" clips that OnTouch stops.
	/// </summary>
	public void PlayHitAnimation()
	{
		riceRollAniamtion.Play("ready");
		seaweedAnimation.Play("seaweed_ready");
		bambooAnimation.Play("bamboo_ready");
	}
}
