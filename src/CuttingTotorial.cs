/*
 * Shows a swipe hint until the ingredient on the cutting board is cut. After StartDetecting, each
 * frame checks the ingredient and starts or stops the hint. While the hint shows, a countdown
 * repeatedly fades the finger sprite in, tweens it across slideCenter along slideDirection, and
 * draws a trailing line. Stopping fades the finger out from its current alpha.
 */
using UnityEngine;

public class CuttingTotorial : MonoBehaviour {

	public CuttingTotorialLine line;
	public tk2dSprite fingerSprite;
	public float fadeInTime = 0.5f;
	/// <summary>
	/// Negative while a fade is running; it counts up by deltaTime and is clamped at 0.
	/// </summary>
	private float accFadeTime = 0f;
	public float intervelToShowTotorial = 3.0f;
	private float accTimeToShowTotorial = 0.0f;

	public float slideLength = 0.1f;
	public Vector3 slideDirection = Vector3.right;
	public Transform slideCenter;
	public iTween.EaseType easeType;
	private bool startToShowTotorial = false;
	private bool isToFadeIn = true;

	private Color spriteColor;

	private bool startDetecting = false;
	public void StartDetecting() {
		startDetecting = true;
	}
	void ShowTotorial() {
		if(startToShowTotorial) 
			return;

		GetComponentInChildren<Camera>().enabled = true;
		startToShowTotorial = true;
		// Starting the wait at -interval delays the first swipe by intervelToShowTotorial seconds,
		// 3 s by default.
		accTimeToShowTotorial = -intervelToShowTotorial;
	}

	void StopTotorial() {
		if(!startToShowTotorial)
			return;
		// Fades out from the current alpha. At alpha 0.6 and fadeInTime 0.5, this gives -0.3, so
		// DoFading starts near 1 - 0.4 = 0.6.
		accFadeTime = -spriteColor.a*fadeInTime;
		isToFadeIn = false;
		startToShowTotorial = false;
		line.StopDrawingLine();
	}

	void Start () {
		spriteColor = fingerSprite.color;
		
		// The finger starts invisible.
		spriteColor.a = 0.0f;
		fingerSprite.color = spriteColor;
	}
	
	// Update is called once per frame
	void Update () {
		if(startDetecting) {
			DetectCutting ();
		}
		
		if(accFadeTime < 0f) {
			DoFading ();
		}
		
		if(startToShowTotorial && accTimeToShowTotorial < 0f) {
			accTimeToShowTotorial += Time.deltaTime;
			if(accTimeToShowTotorial > 0f) {
				// Restarts the countdown for the next swipe and starts a fade-in as the finger
				// moves.
				accTimeToShowTotorial = -intervelToShowTotorial;
				accFadeTime = -fadeInTime;
				isToFadeIn = true;
				MoveFinger ();
			}
			// The line's end follows the finger, one unit further along z; before the line exists,
			// this call does nothing.
			line.UpdateLine(fingerSprite.transform.position + new Vector3(0f,0f,1f));
		}

	}

	void DoFading() {

		accFadeTime += Time.deltaTime;
		if(accFadeTime > 0f) {
			accFadeTime = 0f;
		}
		// Alpha rises from 0 to 1 as accFadeTime goes from -fadeInTime to 0, and a fade-out
		// inverts it.
		spriteColor.a = (fadeInTime+accFadeTime)/fadeInTime;
		if(!isToFadeIn) {
			spriteColor.a = 1.0f-spriteColor.a;
		}
		
		fingerSprite.color = spriteColor;

		
	}
	void DetectCutting() {
		CuttingBoardUtensil cuttingBoardScene = CookingSceneObjectHelper.GetInstance().GetCuttingBoardScene();
		if(cuttingBoardScene!=null) {
			if(!cuttingBoardScene.GetIngredient().IsCut()) {
				ShowTotorial();
			}else {
				StopTotorial();
				startDetecting = false;
			}
		}
	}

	void MoveFinger() {
		// A new swipe is skipped while the finger still carries an iTween from the previous one.
		if(fingerSprite.gameObject.GetComponent<iTween>()!=null)
			return;
		isToFadeIn = true;
		accFadeTime = -fadeInTime;
		iTweenParams paras = new iTweenParams();
		// The finger slides from half of slideLength before slideCenter to half after it, so 0.05
		// units on each side with the default values.
		fingerSprite.transform.position = slideCenter.position - slideDirection.normalized*slideLength*0.5f;
		paras.position = slideCenter.position + slideDirection.normalized*slideLength*0.5f;
		paras.easeType = easeType;
		paras.time = 1f;
		paras.onCompleteTarget = this.gameObject;
		paras.onComplete  = "MovingFinished";
		iTween.MoveTo(fingerSprite.gameObject,paras.ToHash());

		// The line starts half-way through the one-second tween, from wherever the finger is at
		// that moment.
		Invoke ("StartToDrawLine",0.5f);
	}

	void StartToDrawLine() {
		line.StartDrawingLine(fingerSprite.transform.position);
	}

	void MovingFinished() {
		line.StopDrawingLine();
		// Fades the finger out at the end of a swipe unless StopTotorial has already started a
		// fade-out.
		if(startToShowTotorial && isToFadeIn) {
			isToFadeIn = false;
			accFadeTime = -fadeInTime;
		}
	}

}
