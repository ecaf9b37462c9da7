/*
 * Lets a shaker be flipped and shaken over the soup. A touch turns it upside down over 0.1 s and
 * only then allows dragging. While the mouse button is held, Update drives the rigidbody toward
 * the pointer and plays the particle effect only for fast moves inside the soupArea trigger. When
 * the drag ends, the shaker turns upright, slides back to its local origin and stops.
 */
using UnityEngine;

public class ShakerBehaviour : MonoBehaviour
{
	public bool isDragged;
	/// <summary>
	/// Caps the rigidbody speed in world units per second. shakeValue is compared with the uncapped
	/// pointer speed.
	/// </summary>
	private float maxPower = 4.0f;
	private float shakeValue = 5.0f;
	
	private ParticleSystem shakerEffect;
	private Camera usedCamera;
	private bool inSoupArea;

	// Use this for initialization
	void Start ()
	{
		rigidbody.velocity = Vector3.zero;
		usedCamera = GetComponent<Drag3d> ().overrideCamera;
		shakerEffect = GetComponentInChildren<ParticleSystem> ();
		isDragged = false;
		inSoupArea = false;				
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isDragged) {
			if (Input.GetMouseButton (0)) {
				doMove ();
			} else if (Input.GetMouseButtonUp (0)) {
				shakerEffect.Stop ();
				isDragged = false;
			}
		}
	}
	
	void OnTouch (UnityInputDetectorTouch t)
	{
		// Dragging stays off until the flip tween calls EnableIsDrag, so Update ignores the mouse
		// while the shaker is turning.
		isDragged = false;
		ReverseBottle ();
	}
	
	void doMove ()
	{ 
	
		Vector3 newTargetPosition = usedCamera.ScreenToWorldPoint (Input.mousePosition);
		// Z is zeroed on both points so only motion in the screen plane counts.
		newTargetPosition.z = 0;		
		Vector3 currentPositon = transform.position;		
		currentPositon.z = 0;
		Vector3 toTargetVector = newTargetPosition - currentPositon;
		// Turns the per-frame gap into a speed: a 0.1 unit gap at 60 fps gives 6 units/s. That is
		// above shakeValue 5, so the effect plays, while the velocity is capped at 4.
		toTargetVector *= 1 / Time.deltaTime;
		
		float speed = toTargetVector.magnitude;
		
		// Normalize vector.
		toTargetVector.Normalize ();
		toTargetVector *= Mathf.Min (speed, maxPower);
		
		rigidbody.velocity = toTargetVector;
		
		if(speed > shakeValue && inSoupArea){
			StartEffect();
		}else{
			shakerEffect.Stop();
		}
		
	}
	
	void OnDragEnd ()
	{
		Debug.Log ("OnDragEnd");
		rigidbody.velocity = Vector3.zero;
		ReverseBack ();
	}
	 
	private void StartEffect(){
		shakerEffect.Play ();
	}
	


	private void ReverseBottle ()
	{
		iTweenParams rotationTweenParams = new iTweenParams ();
		rotationTweenParams.isLocal = true;
		rotationTweenParams.rotation = new Vector3 (0, 0, 180);
		rotationTweenParams.time = 0.1f;
		rotationTweenParams.onComplete = "EnableIsDrag";
		rotationTweenParams.onCompleteTarget = gameObject;
		iTween.RotateTo (gameObject, rotationTweenParams.ToHash ());
	}
	
	private void EnableIsDrag ()
	{
		isDragged = true;
	}
	
	private void ReverseBack ()
	{
		iTweenParams rotationTweenParams = new iTweenParams ();
		rotationTweenParams.isLocal = true;
		rotationTweenParams.rotation = new Vector3 (0, 0, 0);
		rotationTweenParams.time = 0.1f;
		rotationTweenParams.onComplete = "DisableIsDrag";
		rotationTweenParams.onCompleteTarget = gameObject;
		iTween.RotateTo (gameObject, rotationTweenParams.ToHash ());
	}
	
	private void DisableIsDrag ()
	{
		isDragged = false;
		MoveBackToTable ();
	}
	
	private void MoveBackToTable ()
	{
		iTweenParams moveBackParams = new iTweenParams ();
		moveBackParams.isLocal = true;
		moveBackParams.position = new Vector3 (0, 0, 0);
		moveBackParams.time = 0.1f;
		moveBackParams.onComplete = "EnableDrag";
		moveBackParams.onCompleteTarget = gameObject;
		iTween.MoveTo (gameObject, moveBackParams.ToHash ());
	}
	
	private void EnableDrag ()
	{
		rigidbody.velocity = Vector3.zero;
		shakerEffect.Stop ();
	}
	
	void OnTriggerEnter (Collider col)
	{
		if (col.name == "soupArea") {
			inSoupArea = true;
		}
	}
	
	void OnTriggerExit (Collider col)
	{
		if (col.name == "soupArea") {
			inSoupArea = false;
		}
	}
}
