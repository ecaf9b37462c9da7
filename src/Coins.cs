/*
 * Runs a coin that stays hidden until Appear, pops up with sound and then pulses in size until
 * tapped. A tap stops the pulse and flies the coin with iTween through the waypoints to the
 * panda's pocket, spinning it on each update. When the flight ends, ScaleIn shrinks and hides the
 * coin and tells the eating-table scene that the panda got paid. The pulse is two LeanTween
 * callbacks that keep calling each other.
 */
using UnityEngine;

public class Coins : MonoBehaviour {
	/// <summary>
	/// The flight path is these positions in order, with the pocket appended last.
	/// </summary>
	public Transform[] wayPoints; //if any
	
	private Renderer[] renderers;
	private AudioSource audioSource;
	
	void Start () {
		renderers = GetComponentsInChildren<Renderer>();
		audioSource = GetComponentInChildren<AudioSource>();
		// The tap handler needs a UnityInputDetectorBehaviour on this same object.
		UnityInputDetectorBehaviour unityInputDetectorBehaviour = GetComponent<UnityInputDetectorBehaviour>();
		unityInputDetectorBehaviour.OnTouch += OnTouch;
		// The coin starts invisible and untappable; Show inside ScaleOut turns both back on.
		Hide();
	}
	
	public void Appear()
	{
		// Zero scale first makes the 0.3 s tween grow from nothing.
		transform.localScale = Vector3.zero;
		ScaleOut ();
		audioSource.Play();
	}
	
	private void ScaleOut()
	{
		Show();
		LeanTweenParams parms = new LeanTweenParams();
		parms.easeType = LeanTweenType.easeOutBack; //easetype
		LeanTween.scale(gameObject, Vector3.one, 0.3f, parms.ToHash());
		// The pulse starts 3.5 s after the pop begins, so about 3.2 s after it settles.
		Invoke("ResizeToSmall", 3.5f);
	}
	
	
	private void OnTouch(UnityInputDetectorTouch touch)
	{
		// The collider goes off first so a second tap cannot start another flight;
		// LeanTween.cancel stops the pulse tweens, CancelInvoke a pulse not yet started.
		collider.enabled = false;
		LeanTween.cancel(gameObject);
		CancelInvoke("ResizeToSmall");
		audioSource.Play();
		FlyToPanda();
	}
	
	
	private void FlyToPanda()
	{
		// Two waypoints give three points, with the pocket at index 2.
		Vector3[] points = new Vector3[wayPoints.Length + 1];
		for(var i=0; i<wayPoints.Length; i++)
		{
			points[i] = wayPoints[i].position;
		}
		points[wayPoints.Length] = Panda.GetInstance().pocketPosition.position;
		
		object[] param = new object[10];
		param[0] = "easetype"; param[1] = iTween.EaseType.linear;
		param[2] = "path"; param[3] = points;
		// Speed is used instead of a time, so a longer path takes longer to fly.
		param[4] = "speed"; param[5] = 7f;
		param[6] = "oncomplete"; param[7] = "ScaleIn";
		param[8] = "onupdate"; param[9] = "Rotate";
		iTween.MoveTo(gameObject, iTween.Hash(param));
	}
	
	
	private void Rotate()
	{
		Quaternion rotation = transform.rotation;
		float rot = 3;
		// Each update adds 3 degrees on every axis, so the spin rate follows the frame rate.
		rotation *= Quaternion.Euler(new Vector3(rot, rot, rot));
		transform.rotation = rotation;
	}
	
	
	private void ScaleIn()
	{
		LeanTweenParams parms = new LeanTweenParams();
		parms.easeType = LeanTweenType.easeOutBack; //easetype
		parms.onComplete = "Hide";
		LeanTween.scale(gameObject, Vector3.zero, 0.3f, parms.ToHash());
		var eatingTable = SceneStepManager.GetSceneByType(SceneType.EatingTableScene) as EatingTableScene;
		eatingTable.OnPandaGetCoins();
		
		//panda is eating coins sound
		audioSource.Play();
	}
	
	
	private void ResizeToSmall()
	{
		LeanTweenParams parms = new LeanTweenParams();
		parms.easeType = LeanTweenType.easeInOutSine;
		// This method and ResizeToBig name each other as onComplete, so scale swings between 0.8
		// and 1.2 every second until OnTouch cancels the tweens.
		parms.onComplete = "ResizeToBig";
		parms.onCompleteTarget = gameObject;
		Vector3 smallScale = new Vector3(0.8f, 0.8f, 0.8f);
		LeanTween.scale(gameObject, smallScale, 1f, parms.ToHash());	
	}
	
	
	private void ResizeToBig()
	{
		LeanTweenParams parms = new LeanTweenParams();
		parms.easeType = LeanTweenType.easeInOutSine;
		parms.onComplete = "ResizeToSmall";
		parms.onCompleteTarget = gameObject;
		Vector3 bigScale = new Vector3(1.2f, 1.2f, 1.2f);
		LeanTween.scale(gameObject, bigScale, 1f, parms.ToHash());
	}
	
	private void Show()
	{
		foreach(Renderer renderer in renderers)
			renderer.enabled = true;
		
		// Re-enabling the collider is what makes the coin tappable again after Hide.
		collider.enabled = true;
	}
	
	
	private void Hide()
	{
		foreach(Renderer renderer in renderers)
			renderer.enabled = false;
		
		collider.enabled = false;
	}
}
