/*
 * Runs the intro gate sequence. The start button and firecracker colliders are disabled in Awake,
 * and either target responds to touch only while no screen overlay covers it. The start button
 * moves the camera at once, while the firecrackers wait for OnEndFiring plus
 * delayBetweenMovingCamera. Next the camera follows a path and rotates toward cameraClose, the
 * gate opens after openGateTime, and the scene loads after cameraInsideTransitionTime. The clicked
 * flag records that a touch already removed handlers, so OnDestroy unsubscribes only when no touch
 * happened. Later steps are chained by Invoke with method names, so renaming those methods breaks
 * the chain.
 */
using UnityEngine;

public class Gate : MonoBehaviour
{
	private const string openAnimation = "open";
	private const string idleAnimation = "idle";
	private const string closeAnimation = "close";
	private Animation modelAnimation;
	private Intro intro;
    [SerializeField]
    private Transform cameraInside;
	[SerializeField]
    private Transform cameraClose;
    [SerializeField]
    private BetterItweenPath cameraPath;
    [SerializeField]
    private tk2dSprite whitePlane;
    [SerializeField]
    private LeanTweenType whitePlaneEaseType;
    [SerializeField]
    private float cameraSpeed = 2.5f;
	[SerializeField]
    private float cameraCloseTransitionTime = 2.5f;
	[SerializeField]
    private iTween.EaseType cameraCloseEaseType;
	[SerializeField]
    private float cameraInsideTransitionTime = 2.5f;
	[SerializeField]
    private iTween.EaseType cameraInsideEaseType;
	[SerializeField]
	private float openGateTime = 2.5f;
	[SerializeField]
	private float delayBetweenMovingCamera = 1f;
	[SerializeField]
	private FirecrackersController firecrackers;
    [SerializeField]
    private GateLantern leftLanttern;
    [SerializeField]
    private GateLantern rightLanttern;
    [SerializeField]
    private GameObject startButton;
    [SerializeField]
    private AudioSource openingSound;
	private bool clicked;
	
	private void Awake()
	{
		intro = GetComponent<Intro>();
		modelAnimation = GetComponent<Animation>();
		
		FirecrackersController.OnEndFiring += OnEndFiring;
	    // These two handlers are removed together in ClearEvents, so any touch disables both
	    // targets.
	    startButton.GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouchStartButton;
	    firecrackers.GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouchFirecrackers;
		
        startButton.collider.enabled = false;
		firecrackers.collider.enabled = false;
	}
	
	private void OnDestroy()
	{
		if (!clicked)
		{
			FirecrackersController.OnEndFiring -= OnEndFiring;
		    ClearEvents();
		}
	}
	
	private void Start()
	{
		PlayIdle();
        // The white plane starts fully transparent and only becomes opaque during the gate-opening
        // fade.
        UpdateWhitePlaneAlpha(0f);
	}

    private void OnTouchStartButton(UnityInputDetectorTouch touch)
    {
        if (!CsMainScreenOverlay.IsScreenCovering())
        {
            // This route skips the firecrackers, so OnEndFiring is dropped below; a later firing
            // therefore cannot start the camera sequence a second time.
            CameraMoveCloser();
            ClearEvents();
            intro.GetPandaController().RemoveEvents();

            FirecrackersController.OnEndFiring -= OnEndFiring;
            clicked = true;
        }
    }
	
	private void OnTouchFirecrackers(UnityInputDetectorTouch touch)
	{
        if (!CsMainScreenOverlay.IsScreenCovering())
        {
            // The camera move is not started here; it follows from OnEndFiring once the last
            // firecracker has gone off.
            firecrackers.BlowItUp();
            ClearEvents();
            intro.GetPandaController().RemoveEvents();
            clicked = true;
        }
    }

    private void ClearEvents()
    {
        startButton.GetComponent<UnityInputDetectorBehaviour>().OnTouch -= OnTouchStartButton;
        firecrackers.GetComponent<UnityInputDetectorBehaviour>().OnTouch -= OnTouchFirecrackers;
    }
	

	
	private void OnEndFiring()
	{	
		// Example: with delayBetweenMovingCamera at 1, the camera starts moving one second after
		// the firing sequence ends. The handler then unsubscribes itself so it runs only once.
		Invoke("CameraMoveCloser", delayBetweenMovingCamera);
		FirecrackersController.OnEndFiring -= OnEndFiring;
	}	
	
	private void CameraMoveCloser()
	{
		MoveCamera();
        // The move and the rotation start together; the move's length comes from path length and
        // speed, and the rotation's from cameraCloseTransitionTime.
        RotateCamera(cameraClose.rotation.eulerAngles, cameraCloseEaseType, cameraCloseTransitionTime);
		// Gate opening is timed from the start of the camera move, not from its end.
		Invoke("OpenGate", openGateTime);
	}
	
	private void OpenGate()
	{
		PlayOpen();
		// Uses the same time as the white fade, so the plane reaches full alpha just as the scene
		// load begins.
		Invoke("LoadFirstEatingScene", cameraInsideTransitionTime);
	}
	
	private void MoveCamera()
	{
		iTween.MoveTo(Camera.main.gameObject, iTween.Hash(
            "easetype", iTween.EaseType.linear,
            "path", BetterItweenPath.GetPath("cameraPath"),
            "speed", cameraSpeed,
            "orienttopath", false));
	}
	
	private void RotateCamera(Vector3 rotation, iTween.EaseType easeType, float time)
	{
		iTween.RotateTo(Camera.main.gameObject, iTween.Hash(
				"easetype", easeType,
				"rotation", rotation,
				"time", time));
	}
	
	private void PlayOpen()
	{
		modelAnimation.CrossFade(openAnimation);
        BackgroundFadeOutToWhite();
        leftLanttern.GateOpen();
        rightLanttern.GateOpen();

        openingSound.Play();
	}

    private void BackgroundFadeOutToWhite()
    {
        LeanTweenParams leanTweenParams = new LeanTweenParams();
        leanTweenParams.easeType = whitePlaneEaseType;
        // Tweens the white plane's alpha from 0 to 1 over cameraInsideTransitionTime, calling
        // UpdateFade on every step.
        LeanTween.value(gameObject, UpdateFade, 0f, 1f, cameraInsideTransitionTime, leanTweenParams.ToHash());
    }

    private void UpdateFade(float alpha)
    {
        UpdateWhitePlaneAlpha(alpha);
    }

    private void UpdateWhitePlaneAlpha(float alpha)
    {
        Color c = whitePlane.color;
        c.a = alpha;
        whitePlane.color = c;
    }
	
	private void LoadFirstEatingScene()
	{
		intro.LoadNewScene();
	}
	
	private void PlayIdle()
	{
		modelAnimation.Play(idleAnimation);
	}
	
	private void PlayClose()
	{
		modelAnimation.Play(closeAnimation);
		
	}
}
