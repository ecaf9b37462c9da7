/*
 * Lets the vinegar bottle be flipped, dragged and shaken over the salad, then turned upright and
 * slid back to its local origin. Each frame that counts as a shake inside the saladArea trigger
 * plays the particle effect and raises the vinegar level of every IngredientControlInSalad in the
 * scene. Start reads the change duration from a SaladFinalUtensil found by type, so one must exist
 * when this component starts.
 */
using UnityEngine;

public class VinegarShakeBehaviour : MonoBehaviour
{
	public bool isDragged;
	private float maxPower = 4.0f;
	private float shakeValue = 5.0f;

	private ParticleSystem shakerEffect;
	private Camera usedCamera;
	private bool inSaladArea;
	private float duration;
	// Use this for initialization
	void Start ()
	{
		rigidbody.velocity = Vector3.zero;
		usedCamera = GetComponent<Drag3d> ().overrideCamera;
		shakerEffect = GetComponentInChildren<ParticleSystem> ();
		isDragged = false;
		inSaladArea = false;
		// Read once, so a later change to the utensil's duration is not seen here.
		duration = UnityObjectHelper.FindObjectByType<SaladFinalUtensil>().GetChangeVinegarLevelDuration();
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
		isDragged = false;
		ReverseBottle ();
	}

	void doMove ()
	{
		
		
		Vector3 newTargetPosition = usedCamera.ScreenToWorldPoint (Input.mousePosition);
		newTargetPosition.z = 0;		
		Vector3 currentPositon = transform.position;		
		currentPositon.z = 0;
		Vector3 toTargetVector = newTargetPosition - currentPositon;
		// At 30 fps a 0.2 unit gap gives 6 units/s. That exceeds shakeValue, so StartEffect runs,
		// while the rigidbody speed is clamped to maxPower 4.
		toTargetVector *= 1 / Time.deltaTime;
		
		float speed = toTargetVector.magnitude;
		
		// Normalize vector.
		toTargetVector.Normalize ();
		toTargetVector *= Mathf.Min (speed, maxPower);
		
		rigidbody.velocity = toTargetVector;
		
		// StartEffect runs on every frame the condition holds, so levels rise by 0.1 per
		// qualifying frame rather than once per shake gesture.
		if(speed > shakeValue && inSaladArea){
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

		// Ingredients are looked up by type on each call, not taken from the bowl's list.
		IngredientControlInSalad[] ingredients = UnityObjectHelper.FindObjectsByType<IngredientControlInSalad>();

		foreach (var item in ingredients) {
			float vinegarLevel = item.GetFinalVinegarLevel();
			// An ingredient whose change has not started is started with the stored duration
			// before its target level is raised.
			if(!item.GetIfStartChangeVinegarLevel()){ //first time user use vinegar
				item.StartChangeVinegarLevel(true, duration);
			}
			
			if(vinegarLevel < 0.8f){
				item.SetFinalVinegarLevel(vinegarLevel + 0.1f);
			}
		}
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
		// Set only when the flip tween completes; until then, Update ignores the mouse.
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
		if (col.name == "saladArea") {
			inSaladArea = true;
		}
	}
	
	void OnTriggerExit (Collider col)
	{
		if (col.name == "saladArea") {
			inSaladArea = false;
		}
	}
}
