/*
 * Runs a scene as an ordered sequence of GameStepInfo steps viewed through three cameras it
 * creates itself. Initialize gathers the steps sorted by id, silences their own cameras and drops
 * leading steps; StepComplete then pops the next step, sends it PrepareStep and moves the managed
 * cameras to that step's cameras, sending StartStep when the move ends. Initialize calls made
 * before Start are stored and replayed from Start, and once the list is empty StepComplete raises
 * onStepsCompleted instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameStepManager : MonoBehaviour {
    private List<GameStepInfo> steps;
    private bool initialized;
	private GameStepInfo currentStep;
	private float stepWidth;

    private event OnStepsCompleted onStepsCompleted;
    private bool started;

    private bool initOnStart;
    private uint initStep;

    private Camera frontCamera;
    private Camera behindCamera;
    private Camera midCamera;

    private int startAtStep = -1;

	void Awake () {
        Debug.Log("GameStepManager awake");
	}
	
	void Start () {
        started = true;
        if (initOnStart)
        {
            Initialize(initStep);
        }
	}
	
	void Update () {
	
	}

    /// <summary>
    /// Runs only once. The start value is a count of leading sorted steps to drop, not an id: with
    /// ids 0, 3, 7 and startStep 1 the first step shown is id 3. It must not exceed the number of
    /// steps, or RemoveRange throws.
    /// </summary>
    public void Initialize(uint startStep)
    {
        if (initialized)
        {
            return;
        }
        if (!started)
        {
            initStep = startStep;
            initOnStart = true;
            return;
        }

        FindSteps();        
		
		initialized = true;

        if (startStep > 0) {
            steps.RemoveRange(0, (int)startStep);
        }
        // PrepareCameras reads steps[0], so at least one step must remain here; StepComplete then
        // consumes that same step.
        PrepareCameras();
        StepComplete();
    }

    /// <summary>
    /// Disabling, untagging and muting every step camera leaves the managed cameras as the only
    /// ones that render, count as MainCamera and listen.
    /// </summary>
    private void FindSteps() 
    {
        GameStepManager manager = GameObject.FindObjectOfType(typeof(GameStepManager)) as GameStepManager;
        GameStepInfo[] foundSteps = GameObject.FindObjectsOfType(typeof(GameStepInfo)) as GameStepInfo[];
        steps = new List<GameStepInfo>(foundSteps);
        steps.Sort(SortSteps);

        foreach (GameStepInfo step in steps) {
            List<Camera> cams = new List<Camera>();
            cams.Add(step.camera);
            cams.Add(step.frontCamera);
            cams.Add(step.behindCamera);

            foreach (Camera cam in cams) {
                if (cam != null) {
                    cam.enabled = false;
                    cam.tag = "Untagged";
                    AudioListener l = cam.GetComponent<AudioListener>();
                    if (l != null) {
                        l.enabled = false;
                    }
                }
            }
        }
    }

    private void PrepareCameras() 
    {
        // The managed cameras are built only on the first call; the middle one carries the
        // AudioListener and MainCamera tag, and depths 0, 1, 2 mirror GameStepInfo's layering.
        if (midCamera == null) {
            GameObject camGO = new GameObject();
            midCamera = camGO.AddComponent<Camera>();
            camGO.AddComponent<AudioListener>();
            camGO = new GameObject();
            frontCamera = camGO.AddComponent<Camera>();
            frontCamera.clearFlags = CameraClearFlags.Depth;
            frontCamera.depth = 2;
            midCamera.depth = 1;
            midCamera.clearFlags= CameraClearFlags.Depth;
            midCamera.tag = "MainCamera";
            camGO = new GameObject();
            behindCamera = camGO.AddComponent<Camera>();
            behindCamera.depth = 0;
        }

        GameStepInfo step = steps[0];

        CopyCameraViewSettings(step.frontCamera, frontCamera);
        CopyCameraViewSettings(step.camera, midCamera);
        CopyCameraViewSettings(step.behindCamera, behindCamera);
    }

	/// <summary>
	/// A missing source disables the destination, and nothing here enables it again;
	/// MoveToNextCamera does that when a later step has that camera.
	/// </summary>
	private void CopyCameraViewSettings(Camera from, Camera to) 
    {
        if (from != null) {
			to.orthographic = from.orthographic;
			to.orthographicSize = from.orthographicSize;
			to.fieldOfView = from.fieldOfView;
		} else {
            to.enabled = false;
        }
	}

    private int SortSteps(GameStepInfo a, GameStepInfo b) {
        if (a.id > b.id) {
            return 1;
        } else if (a.id < b.id) {
            return -1;
        } else {
            return 0;
        }
    }

	/// <summary>
	/// The useCallback flag lets only the first camera that actually tweens attach the OnTween
	/// completion, and callbackReceived is reset so StartStep is sent once for this step. Without a
	/// transition the cameras snap, so OnTween is called directly.
	/// </summary>
	public void StepComplete() 
	{
		if (steps.Count > 0) {
			currentStep = steps[0];
			steps.RemoveAt(0);
			currentStep.gameObject.SendMessage("PrepareStep");
            useCallback = true;
            callbackReceived = false;
            MoveToNextCamera(frontCamera, currentStep.frontCamera, currentStep.doTransition, "OnFrontTweenUpdate");
			MoveToNextCamera(behindCamera, currentStep.behindCamera, currentStep.doTransition, "OnBehindTweenUpdate");
			MoveToNextCamera(midCamera, currentStep.camera, currentStep.doTransition, "OnNormalTweenUpdate");
            
            if (!currentStep.doTransition) {
                OnTween();
            }
		} else if (onStepsCompleted != null) {
            onStepsCompleted();
        }
	}

    private bool useCallback;
    private bool callbackReceived;

    private void MoveToNextCamera(Camera own, Camera target, bool doTransition, string callbackName) 
    {
        if (target == null) {
			own.enabled = false;
		} else {
            own.enabled = true;
            own.orthographic = target.orthographic;
            if (doTransition)
            {
                iTweenParams tweenParams = new iTweenParams();
                tweenParams.easeType = iTween.EaseType.easeOutCubic;
                tweenParams.position = target.transform.position;
                tweenParams.rotation = target.transform.eulerAngles;
                tweenParams.time = 1.0f;
                tweenParams.onCompleteTarget = this.gameObject;
                // MoveTo and RotateTo both receive this hash, so OnTween can be invoked twice per
                // step; its guard absorbs the second call.
                if (useCallback)
                {
                    useCallback = false;
                    tweenParams.onComplete = "OnTween";
                }
                iTween.MoveTo(own.gameObject, tweenParams.ToHash());
                iTween.RotateTo(own.gameObject, tweenParams.ToHash());

                // Field of view is tweened separately from the current value to the target's, and
                // the named handler applies each intermediate value to the matching managed
                // camera.
                tweenParams = new iTweenParams();
                tweenParams.easeType = iTween.EaseType.easeOutCubic;
                tweenParams.time = 1.0f;
                tweenParams.from = own.fieldOfView;
                tweenParams.to = target.fieldOfView;
                tweenParams.onUpdate = callbackName;
                tweenParams.onUpdateTarget = this.gameObject;
                iTween.ValueTo(own.gameObject, tweenParams.ToHash());
            } else {
                // Snapping copies position, rotation and projection settings at once.
                own.transform.position = target.transform.position;
                own.transform.rotation = target.transform.rotation;
                CopyCameraViewSettings(target, own);
            }
        }

    }

    private void OnNormalTweenUpdate(float val)
    {
        midCamera.fieldOfView = val;
    }

    private void OnFrontTweenUpdate(float val) {
        frontCamera.fieldOfView = val;
    }

    private void OnBehindTweenUpdate(float val) {
        behindCamera.fieldOfView = val;
    }

    private void OnTween()
    {
        if (!callbackReceived)
        {
            callbackReceived = true;
            currentStep.gameObject.SendMessage("StartStep");
        }
    }

    /// <summary>
    /// True once every step has been popped, meaning the current step is the last; false before
    /// Initialize has gathered steps.
    /// </summary>
    public bool IsAtLastStep() {
        if (steps != null) {
            return steps.Count == 0;
        } else {
            return false;
        }
    }
}
