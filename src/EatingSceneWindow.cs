/*
 * Toggles a pair of window shutters on tap, rotating the left one to -120° and the right one to
 * 120° around Y over 0.5 s, then back to 0°. The state is static, so every window shares it and
 * taps during a move are ignored.
 */
using UnityEngine;

public class EatingSceneWindow : MonoBehaviour {	
	
	public GameObject leftWindow;
	public GameObject rightWindow;
	
	#region state
	private enum State
	{
		Open,
		Close,	
		/// <summary>
		/// Set while a tween runs; OnTouch ignores taps in this state.
		/// </summary>
		Moving
	}
	
	/// <summary>
	/// Static, so every window shares one state and it outlives scene reloads; InitializeWindow
	/// restores the open pose, and a move cut off by a reload starts closed.
	/// </summary>
	private static State state = State.Close;
	#endregion
	
	// Use this for initialization
	void Start () 
	{
		InitializeWindow();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	
	private void InitializeWindow()
	{
		UnityInputDetectorBehaviour unityInputDetectorBehaviour = GetComponent<UnityInputDetectorBehaviour>();
		unityInputDetectorBehaviour.OnTouch += OnTouch;
		if(state == State.Open)
		{	
			// Rotate is relative, so this assumes the wings start at their closed local angles.
			leftWindow.transform.Rotate(0, -120, 0);
			rightWindow.transform.Rotate(0, 120, 0);
		}
		else if(state == State.Moving)
		{
			state = State.Close;
		}
	}
	
	private void OnTouch(UnityInputDetectorTouch touch)
	{
		if(state == State.Open)
		{
			CloseWindow();
		}
		else if(state == State.Close)
		{
			OpenWindow();
		}	
	}
	
	private void OpenWindow()
	{
		state = State.Moving;
		LeanTweenParams LTP = new LeanTweenParams();
		// Only the left wing carries the callback; both tweens last 0.5 s, so state changes once
		// when they finish together.
		LTP.onComplete = "OnOpenFinish";
		LTP.onCompleteTarget = gameObject;
		LTP.easeType = LeanTweenType.easeOutBack;
		LeanTween.rotateLocal(leftWindow, new Vector3(0, -120, 0), 0.5f, LTP.ToHash());
		LeanTweenParams LTP1 = new LeanTweenParams();
		LTP1.easeType = LeanTweenType.easeOutBack;
		LeanTween.rotateLocal(rightWindow, new Vector3(0, 120, 0), 0.5f, LTP1.ToHash());
	}
	
	private void OnOpenFinish()
	{
		state = State.Open;
	}
	
	
	private void CloseWindow()
	{
		state = State.Moving;
		LeanTweenParams LTP = new LeanTweenParams();
		LTP.onComplete = "OnCloseFinish";
		LTP.onCompleteTarget = gameObject;
		LTP.easeType = LeanTweenType.easeInBack;
		// Closing returns both wings to a local rotation of zero.
		LeanTween.rotateLocal(leftWindow, new Vector3(0, 0, 0), 0.5f, LTP.ToHash());
		LeanTweenParams LTP1 = new LeanTweenParams();
		LTP1.easeType = LeanTweenType.easeInBack;
		LeanTween.rotateLocal(rightWindow, new Vector3(0, 0, 0), 0.5f, LTP1.ToHash());
	}
	
	private void OnCloseFinish()
	{
		state = State.Close;
	}
}
