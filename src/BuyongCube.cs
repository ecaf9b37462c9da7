/*
 * Lets a draggable cube be dropped into a cooking pot, where it floats, tints the soup and melts
 * away. Drag3d reports drag start and end. A drop whose ray hits a BuyongOnPotCollider raises
 * OnCubeFallInSoup and moves the visible child into the main camera's view under physics; any
 * other drop eases the cube back to its starting local position. Timed Invoke calls then switch it
 * to floating, play a sound and start the melt, which ends by destroying the whole object.
 */
using UnityEngine;

public class BuyongCube : MonoBehaviour {

	public Color buyongColor;
	public float changeColorSpeed=0.2f;
	public Transform fallingPosition;
	public BuyongManager buyongManager;
	Pot cookingPot;
	public Transform limitPositionInPot;

	public delegate void BuyongCubeHandler();
	public event BuyongCubeHandler OnCubeDragStart;
	public event BuyongCubeHandler OnCubeFallInSoup;
	
	Vector3 initialPosition;
	tk2dSprite cubeSprite;
	bool inThePot;
	AudioSource[] audioSources;
	Drag3d drag3d;

	// Use this for initialization
	void Start () {
		// Stored in local space because GoBackToTable tweens with isLocal set to true.
		initialPosition = transform.localPosition;
		cookingPot = FinalScene.GetFinalScene().GetComponentInChildren<Pot>();
		cubeSprite = GetComponentInChildren<tk2dSprite>();
		cubeSprite.renderer.enabled = false;
		audioSources = GetComponentsInChildren<AudioSource>();
		drag3d = GetComponent<Drag3d>();
		drag3d.normal = GetComponentInChildren<tk2dSprite>().transform.forward;
		drag3d.OnDragStart += OnDragStart;
		drag3d.OnDragEnd += OnDragEnd;
	}

	void LateUpdate() {
		// inThePot becomes true only through SetInPot, 0.3 s after a drop in the pot; from then on
		// each frame adds a random push and caps the height.
		if (inThePot) {
			UpdateFloatingMove();
			LimitPosition();
		}
	}

	void OnDragStart(Drag3d drag) {
		iTween.Stop(gameObject,"Mov");
		cubeSprite.renderer.enabled = true;
		if (OnCubeDragStart!=null) {
			OnCubeDragStart();
		}
	}

	void OnDragEnd(Drag3d drag) {
		// The pot test uses where the pointer is at release, not where the cube is.
		if (OnPotSoup()) {
			if (OnCubeFallInSoup!=null) {
				OnCubeFallInSoup();
			}
			FallInSoup();
			// The sound at 0.3 s and the melt at 1 s are timed from the drop, running alongside
			// FallInSoup's own 0.3 s calls.
			Invoke("PlayInPotSound",0.3f);
			Invoke("Melt",1f);
		}else {
			GoBackToTable();
		}
	}

	void PlayInPotSound() {
		PlaySound("inpotsound");
	}

	bool OnPotSoup() {
		Camera thisCamera = Camera.main;
		Ray ray = thisCamera.ScreenPointToRay(GetInputPosition());
		RaycastHit[] hits = Physics.RaycastAll(ray);
		foreach(RaycastHit hit in hits) {
			if (hit.transform.GetComponent<BuyongOnPotCollider>()!=null) {
				return true;
			}
		}
		return false;
	}

	void FallInSoup() { 
		// Detaching makes the cube a root object, so it no longer moves with its former parent and
		// is no longer found by a parent's GetComponentsInChildren.
		transform.parent = null;
		collider.enabled = false;
		TransformThePosition();
		SetFallingPhysic();
		Invoke("SetFloatingPhysic",0.3f);
		Invoke("SetInPot",0.3f);
	}

	void TransformThePosition() {
		Camera mainCamera = Camera.main;
		Camera buyongSceneCamera = buyongManager.GetComponentInChildren<Camera>();
		// The renderer's position is read in the cube scene camera's screen space, then mapped
		// back out through the main camera at the depth of fallingPosition, so it stays at the
		// same screen spot but now sits in the main camera's scene.
		Vector3 inputScreenPoint = buyongSceneCamera.WorldToScreenPoint(GetComponentInChildren<Renderer>().transform.position);
		inputScreenPoint.z = mainCamera.WorldToScreenPoint(fallingPosition.position).z; 
		Vector3 currentInputPointOnTouchPlane = mainCamera.ScreenToWorldPoint(inputScreenPoint);
		GetComponentInChildren<Renderer>().transform.position = currentInputPointOnTouchPlane;
	}

	void SetFallingPhysic() {
		Renderer cubeRenderer = GetComponentInChildren<Renderer>();
		cubeRenderer.transform.rotation = fallingPosition.rotation;
		// The Rigidbody goes on the renderer's object, not on the root, so only the visible child
		// falls; later code reaches it as cubeRenderer.rigidbody.
		cubeRenderer.gameObject.AddComponent<Rigidbody>(); 
		cubeRenderer.rigidbody.velocity = new Vector3(0,0,0);
		cubeRenderer.rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		cubeRenderer.gameObject.collider.isTrigger = false;		
		BoxCollider cubeCollider = cubeRenderer.GetComponent<BoxCollider>();
		cubeCollider.size = new Vector3(1.15f,1.22f,0.45f);
		cubeCollider.center = new Vector3 (0,0,0);
	}

	void SetFloatingPhysic() {
		Renderer cubeRenderer = GetComponentInChildren<Renderer>();
		// With gravity off and velocity zeroed after 0.3 s of falling, the cube stops sinking and
		// only the random pushes and the height cap move it.
		cubeRenderer.rigidbody.useGravity = false;
		cubeRenderer.rigidbody.velocity = new Vector3(0,0,0);
	}

	void SetInPot() {
		inThePot = true;
	}

	void GoBackToTable() {
		iTween.MoveTo (gameObject, iTween.Hash ("easetype", iTween.EaseType.easeOutCubic, "position", initialPosition,
		                                        "isLocal", true, "time", 1f));					
	}

	void Melt() {
		// The pot is tinted at once; the shrink to 0.01 scale takes 2 s, and HasMelted then
		// destroys the whole cube object.
		ChangeSoupColor();
		iTween.ScaleTo(GetComponentInChildren<Renderer>().gameObject, iTween.Hash("easetype", iTween.EaseType.easeOutCubic, 
		                                                                          "scale", new Vector3(0.01f,0.01f,0.01f),
		                                                                          "oncompletetarget", gameObject,
		                                                                          "oncomplete","HasMelted",
		                                                                          "time", 2f));
	}

	void ChangeSoupColor() {

		cookingPot.SetChangeColorSpeed(changeColorSpeed);
		Color currentPotColor = cookingPot.GetToMixColor();
		Color newColor = ComputeNewColor(currentPotColor,buyongColor);
		cookingPot.SetToMixColor(newColor);
	}

	/// <summary>
	/// Each cube averages with the pot's current target colour, so later cubes weigh more: a pot at
	/// (1,0,0) and a cube at (0,0,1) give (0.5,0,0.5), and a second cube then counts for half and
	/// the first for a quarter.
	/// </summary>
	Color ComputeNewColor(Color c1,Color c2){
		// The average of the pot colour and the cube colour.
		return (c1+c2)/2.0f;
	}

	void HasMelted() {
		DestroyImmediate(gameObject);
	}

	void UpdateFloatingMove() {
		Vector3 force = Random.onUnitSphere;
		// Random.onUnitSphere has length 1, so each frame adds a force of size 1 in a random
		// direction.
		GetComponentInChildren<Renderer>().rigidbody.AddForce(force*1f);
		
	}

	void LimitPosition() {
		Renderer renderer = GetComponentInChildren<Renderer>();
		// Above the limit, the height is snapped back to it and a downward force of 0.5 is added.
		if (renderer.transform.position.y>limitPositionInPot.position.y) {
			renderer.transform.position = Vector3Helper.ModifyY(renderer.transform.position,limitPositionInPot.position.y);
			renderer.rigidbody.AddForce(new Vector3(0,-1,0)*0.5f);
		}
	}

	Vector3 GetInputPosition() {
		// The editor reads the mouse; elsewhere the first touch is read, so a touch has to be
		// present when this runs.
		if (Application.isEditor) {
			return Input.mousePosition;
		}else {
			return Input.touches[0].position;
		}
	}

	public void PlaySound(string name) {
		foreach (AudioSource source in audioSources) {
			if (source.name==name) {
				source.Play();
			}
		}
	}
}
