/*
 * Animates a two-wing door that tweens both wings between open and closed marker positions. A tap
 * opens it only after EnableCollider, and the collider turns off again on that tap. With
 * closeBack, OpenDoor raises OnDoorOpen when the opening time ends, then closes the door after
 * waitUntilCloseTime. The opened flag keeps repeat open or close calls from replaying the tweens
 * and sounds. The GoTo position methods snap the wings with no tween or sound.
 */
using UnityEngine;
using System.Collections;

public class EatingSceneDoor : MonoBehaviour {
	[SerializeField] 	private Transform leftWingOpenTransform;
	[SerializeField] 	private Transform leftWingCloseTransform;
	[SerializeField] 	private Transform rightWingOpenTransform;
	[SerializeField] 	private Transform rightWingCloseTransform;
	
	[SerializeField]	private GameObject leftWingDoor;
	[SerializeField]	private GameObject rightWingDoor;
	
	[SerializeField] 	private float doorOpenningTime = 0.8f;
	[SerializeField]	private LeanTweenType doorOpenEaseType = LeanTweenType.linear;
	
	[SerializeField] 	private float waitUntilCloseTime = 0.5f;
	
	[SerializeField]	private AudioSource openSound;
	[SerializeField]	private AudioSource closeSound;
	
	//state
	private bool opened = false;
	
	//events
	public delegate void DoorHandler(EatingSceneDoor door);
	public event DoorHandler OnDoorOpen;
	
	void Start () {
		UnityInputDetectorBehaviour unityInputDetectorBehaviour = GetComponent<UnityInputDetectorBehaviour>();
		unityInputDetectorBehaviour.OnTouch += OnTouch;
		// The door ignores taps until EnableCollider is called.
		collider.enabled = false;
	}
	
	
	private void OnTouch(UnityInputDetectorTouch touch)
	{
		// Disabling first means each EnableCollider allows exactly one tap.
		collider.enabled = false;
		OpenDoor();
	}
	
	public void EnableCollider()
	{
		collider.enabled = true;
	} 
	
	public void OpenDoor(bool closeBack = true)
	{
		if(!opened)
		{
			LeanTweenParams LTP = new LeanTweenParams();
			LTP.easeType = doorOpenEaseType;
			Hashtable param = LTP.ToHash();
			
			LeanTween.move(leftWingDoor, leftWingOpenTransform.position, doorOpenningTime, param);
			LeanTween.move(rightWingDoor, rightWingOpenTransform.position, doorOpenningTime, param);
			// With closeBack false, no event fires and the door stays open until CloseDoor is
			// called.
			if(closeBack)
				Invoke("OnOpenDoorFinish", doorOpenningTime);
			
			//if there is a sound
			if(openSound != null)
			{
				openSound.Play();
			}
		}
		// The flag is set even when already open, so a second call does nothing.
		opened = true;
	}
	
	
	private void OnOpenDoorFinish()
	{
		if(OnDoorOpen != null)
		{
			OnDoorOpen(this);
		}
		// With the defaults, the event fires at 0.8 s, closing starts at 1.3 s and the wings shut
		// at 2.1 s.
		Invoke("CloseDoor", waitUntilCloseTime);
	}
	
	public void CloseDoor()
	{
		if(opened)
		{
			LeanTweenParams LTP = new LeanTweenParams();
			LTP.easeType = doorOpenEaseType;
			Hashtable param = LTP.ToHash();
			LeanTween.move(leftWingDoor, leftWingCloseTransform.position, doorOpenningTime, param);
			LeanTween.move(rightWingDoor, rightWingCloseTransform.position, doorOpenningTime, param);
			
			//if there is a sound
			if(closeSound != null){
				closeSound.Play();
			}
		}
		opened = false;
	}
	
	public void GoToOpenPosition()
	{
		// The opened flag is not changed here, so it can disagree with where the wings are shown.
		leftWingDoor.transform.position = leftWingOpenTransform.position;
		rightWingDoor.transform.position = rightWingOpenTransform.position;
	}
	
	public void GoToClosePosition()
	{
		leftWingDoor.transform.position = leftWingCloseTransform.position;
		rightWingDoor.transform.position = rightWingCloseTransform.position;
	}
}
