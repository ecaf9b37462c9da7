/*
 * Drives a shaker bottle that flips upside down on touch, follows the mouse while the button is
 * held, and then returns to the table. A touch starts an iTween rotation whose completion sets
 * isDragged. While the left button is held, Update sets the velocity from pointer movement and
 * plays the particle effect on fast shakes inside the wok trigger. Drag end rotates the bottle
 * back and then moves it to its local origin, each step chained through iTween completion
 * callbacks.
 */
using UnityEngine;

public class ShakeBehaviourInWok : MonoBehaviour {
	
	public bool isDragged;
	private float maxPower = 4.0f;
	private float shakeValue = 5.0f;
	private ParticleSystem shakerEffect;
	private Camera usedCamera;
	private bool inWokArea;

	// Use this for initialization
	void Start () {
		this.rigidbody.velocity = Vector3.zero;
		usedCamera = this.GetComponent<Drag3d>().overrideCamera;
		shakerEffect = GetComponentInChildren<ParticleSystem>();
		isDragged = false;
		inWokArea = false;
	}	
	// Update is called once per frame
	void Update () {
		if(isDragged){
			if(Input.GetMouseButton(0)){
				doMove();
			}
			else if(Input.GetMouseButtonUp(0)){
				shakerEffect.Stop();
				isDragged = false;
			}
		}
	}
	private void OnTouch(UnityInputDetectorTouch t){
		isDragged = false;
		ReverseBottle();
	}
	private void doMove(){
		Vector3 newPosition = usedCamera.ScreenToWorldPoint(Input.mousePosition);
		newPosition.z = 0.0f;
		Vector3 oldPosition = this.transform.position;
		oldPosition.z = 0.0f;
		
		Vector3 forceVec = newPosition - oldPosition;
		// Dividing by frame time turns the per-frame move into a speed: a 0.05 unit move in a 0.02
		// s frame gives 2.5, under maxPower 4 and kept, while 0.2 units gives 10, capped to 4.
		forceVec *= 1.0f/Time.deltaTime;
		
		float forceMag = forceVec.magnitude;
		forceVec.Normalize();
		forceVec *= Mathf.Min(forceMag, maxPower);
		
		this.rigidbody.velocity = forceVec;
		
		// The effect is checked against the uncapped speed, so only moves faster than shakeValue 5
		// per second start it, and only while inside the WokArea trigger.
		if(forceMag > shakeValue && inWokArea){
			StartEffect();
		}
		else{
			shakerEffect.Stop();
		}
	}
	private void OnDragEnd(){
		Debug.Log("OnDragEnd");
		
		this.rigidbody.velocity = Vector3.zero;
		
		ReverseBack();
	}
	
	private void StartEffect(){
		shakerEffect.Play ();
	}
	
	private void ReverseBottle(){
		iTweenParams paramHash = new iTweenParams();
		paramHash.isLocal = true;
		paramHash.rotation = new Vector3(0.0f, 0.0f, 180.0f);
		paramHash.time = 0.1f;
		paramHash.onComplete = "EnableIsDrag";
		paramHash.onCompleteTarget = this.gameObject;
		iTween.RotateTo(this.gameObject, paramHash.ToHash());
		
	}
	private void EnableIsDrag(){
		isDragged = true;
	}
	//原来的位置上，将旋转角度返回到0.0
	private void ReverseBack(){
		iTweenParams paramHash = new iTweenParams();
		paramHash.isLocal = true;
		paramHash.rotation = new Vector3(0.0f, 0.0f, 0.0f);
		paramHash.time = 0.1f;
		paramHash.onComplete = "DisableIsDrag";
		paramHash.onCompleteTarget = this.gameObject;
		iTween.RotateTo(this.gameObject, paramHash.ToHash());
	}
	//这个点Disable状态是为了让Spoon不在晃动
	private void DisableIsDrag(){
		isDragged = false;
		//Spoon回到原来的位置上
		MoveBackToTable();
	}
	
	private void MoveBackToTable(){
		iTweenParams paramHash = new iTweenParams();
		paramHash.isLocal = true;
		paramHash.position = new Vector3(0.0f, 0.0f, 0.0f);
		paramHash.time = 0.1f;
		paramHash.onComplete = "EnableDrag";
		paramHash.onCompleteTarget = this.gameObject;
		iTween.MoveTo(this.gameObject, paramHash.ToHash());
		
	}
	private void EnableDrag(){
		
		this.rigidbody.velocity = Vector3.zero;
		shakerEffect.Stop();
	}
	private void OnTriggerEnter(Collider col){
		if(col.name == "WokArea"){
			inWokArea = true;
		}
	}
	private void OnTriggerExit(Collider col){
		if(col.name == "WokArea"){
			inWokArea = false;
		}
	}
}
