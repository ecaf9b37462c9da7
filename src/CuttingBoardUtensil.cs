/*
 * Runs the cutting-board step for the ingredient held in ingredientInUse. UtensilStart resets the
 * ingredient, places it on the board and enables the knife and grater. A knife touch moves the
 * camera and then turns on slicing, while a grater touch either tweens the ingredient and grater
 * into place or plays a refusal animation. When the cut or grate limit is hit, sparks play and
 * their end leaves the scene. UtensilDone tears the step down and, for a grated ingredient, swaps
 * in a lazily created grated copy that also replaces the original in the cooking scene and the
 * ingredient lists.
 */
using UnityEngine;

public class CuttingBoardUtensil : Utensil {
	
	public GameObject grattedIngredientPrefab;
	public Board board;
	public BoardTools boardTools;
	public GratterPosition gratterPosition;
	public TrailKit trailKit;
	public GratterParent gratterParent;
	public Camera boardUtensilCamera;
	public Camera cutterCamera;
	public Camera gratterCamera;
	/// <summary>
	/// Cached grated replacement, built on the first GetGrattedIngredientInstance call and cleared
	/// in EndGrattingScene so that each grating gets a fresh copy.
	/// </summary>
	private GameObject grattedIngredientInstance;
	/// <summary>
	/// Set to false by UtensilStart and changed back only through SetIsFreeTo; IsFree reports it.
	/// </summary>
	private bool isFree = true;
	/// <summary>
	/// Limits DisplayDoneButton to showing the Done button at most once per UtensilStart.
	/// </summary>
	private bool doneButtonDisplayed = false;
	private AudioSource[] audioSources;

	public IngredientBase CurrentIngredient {
		get {
			return ingredientInUse;
		}
	}
	// Use this for initialization
	void Start () {
		audioSources = GetComponentsInChildren<AudioSource>();
		DesactivateTrailKit();
	}

	private void DesactivateTrailKit() {
		trailKit.DesactivateKit();
	}

	private void ActivateTrailKit() {
		trailKit.ActivateKit();
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Expects ingredientInUse to be set before the call. It resets the ingredient, fits it to the
	/// board, enables the tools (showing the cross when grating is not allowed), then positions it
	/// and clears the Done flag for the new round.
	/// </summary>
	public override void UtensilStart() {
		isFree = false;
		DesactivateTrailKit();
		ingredientInUse.ResetIngredientComponents();
		PrepareIngredientForTheBoard(ingredientInUse);
		ActivateBoardToolColliders();
		PutIngredientOnTheBoard();
		doneButtonDisplayed = false;
	}

	public void PrepareIngredientForTheBoard(IngredientBase anIngredient) {
		anIngredient.PrepareIngredientForTheBoard();
		// Adapts the ingredient using the first FitInSpace component found under this board.
		ingredientInUse.AdaptIngredientBasedOnFilter(GetComponentInChildren<FitInSpace>());
	}

	public void PutIngredientOnTheBoard() {
		ingredientInUse.transform.rotation = Quaternion.identity;
		// Looks up the child named IngredientPosition by name on every call, so that child must
		// exist under the board.
		ingredientInUse.transform.position = transform.FindChild("IngredientPosition").position; 
		ConcentratePiecesInOnePoint(ingredientInUse);
	}

	public void ConcentratePiecesInOnePoint(IngredientBase anIngredient) {
		anIngredient.ConcentratePiecesInOnePoint();
	}

	public override Transform GetCameraPoint() {
		return boardUtensilCamera.transform;
	}

	/// <summary>
	/// The ingredient is hidden only when it is a grated one. Slicing is disabled before the sparks
	/// start, and the sparks' OnStopSparks event later leaves the scene.
	/// </summary>
	public void MaxCutGrattReached() {
		if(IngredientIsGratted()) {
			MakeIngredientInvisable();
		}
		AsianKitchenUI.GetUIButtonByType(UIButtonType.Done).HideButton();
		AreaSparks stars = GetComponentInChildren<AreaSparks>();
		// Removing the handler first keeps a single subscription if the limit is reached more than
		// once.
		stars.OnStopSparks-=OnStopSparks;
		stars.OnStopSparks+=OnStopSparks;
		stars.ActivateCamera();
		DesactivateIngredientBehavior();
		stars.StartSparks();
	}

	private void MakeIngredientInvisable() {
		Renderer[] rends = ingredientInUse.GetComponentsInChildren<Renderer>();
		foreach(Renderer rend in rends) {
			rend.enabled = false;
		}
	}

	private void OnStopSparks(AreaSparks stars) {
		LeaveUtensilScene();
	}
	
	private void DesactivateIngredientBehavior() {
		// GetComponentsInChildren includes the root transform, so a SliceableBehavior on the
		// ingredient itself is disabled too and further swipes stop cutting.
		foreach(Transform child in ingredientInUse.GetComponentsInChildren<Transform>()) {
			if(child.GetComponent<SliceableBehavior>()!=null) {
				child.GetComponent<SliceableBehavior>().enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Turns off the sparks camera and reports completion to the UtensilScene registered for the
	/// cutting board.
	/// </summary>
	private void LeaveUtensilScene() {

		GetComponentInChildren<AreaSparks>().DeactivateCamera();
		UtensilScene scene = SceneStepManager.GetSceneByType(SceneType.CuttingBoardScene) as UtensilScene;
		scene.UtensilSceneDone();

	}

	/// <summary>
	/// The grated swap runs first, so the resets that follow act on the new grated object. After
	/// that, the grater demo, tools, trail and slicing are stopped, and the tutorial line and its
	/// camera are removed.
	/// </summary>
	public override void UtensilDone() {
		if(IngredientIsGratted()) {
			EndGrattingScene();
		}
		DesactivateGratterDemoAnimation();
		DesactivateBoardToolColliders();
		DesactivateTrailKit();
		ResetIngredientComponents();
		DeleteCuttingTutorialCamera();
		GetComponentInChildren<CuttingHandler>().SetStartCutting(false);
	}

	private void DeleteCuttingTutorialCamera() {
		GetComponentInChildren<CuttingTotorialLine>().StopDrawingLine();
		// Finds the tutorial camera by its GameObject name; when it is absent, nothing is
		// destroyed.
		GameObject cam = GameObject.Find("VectorCam");
		if(cam != null) {
			DestroyImmediate(cam);
		}
	}

	/// <summary>
	/// Clears leftover grated pieces, lets the grating behaviour finish, then destroys the original
	/// and points ingredientInUse at the grated copy. Nulling the cache makes the next grating
	/// build a new copy.
	/// </summary>
	private void EndGrattingScene() {
		CookingSceneObjectHelper.GetInstance().GetGratterMotion().DeleteUnfinishedGrattedPieces();
		ingredientInUse.GetComponentInChildren<GrattableBehavior>().FinishGratterScene();
		Destroy(ingredientInUse.gameObject);
		// Destroy only takes effect at the end of the frame, so if the copy was not made yet,
		// GenerateGrattedIngredient can still read the original's position and rotation here.
		ingredientInUse = GetGrattedIngredientInstance().GetComponent<IngredientBase>();
		grattedIngredientInstance = null;
	}

	private bool IngredientIsGratted() {
		if(ingredientInUse.GetComponentInChildren<GrattableBehavior>()!=null) {
			return true;
		}
		return false;
	}

	private void DesactivateGratterDemoAnimation() {
		gratterParent.StopGratterAnimation();
	}
	
	private void ResetIngredientComponents() {
		ingredientInUse.ResetIngredientComponents();
		// The quaternion (0,0,0,1) is the identity, so the ingredient is left unrotated.
		ingredientInUse.transform.rotation = new Quaternion(0f,0f,0f,1f);
	}

	public override bool IsFree() {
		return isFree;
	}

	public override void SetIsFreeTo(bool b) {
		isFree = b;
	}

	public override void ActivateCollider () {
		collider.enabled = true;
	}

	public override void DesactivateCollider () {
		// Besides the board collider, this also disables the slicing behaviours and the cutting
		// handler, so no input cuts while the board is inactive.
		collider.enabled = false;
		DesactivateIngredientBehavior();
		GetComponentInChildren<CuttingHandler>().SetStartCutting(false);
	}

	private void ActivateBoardToolColliders() {
		BoardTools tools = GetComponentInChildren<BoardTools>();
		tools.ActivateTools();
		// The tools stay enabled even when grating is not allowed. The cross only marks the
		// grater, and a touch on it then plays the refusal animation.
		if(!ingredientInUse.IsAllowGratted()) {
			tools.DisplayCrossOnGratter();
		}
	}

	private void DesactivateBoardToolColliders() {
		BoardTools tools = GetComponentInChildren<BoardTools>();
		tools.DesactivateTools();
	}
	
	// On Board Tools Touches
	public void OnKnifeTouch() {
		// Prepares slicing and starts a 0.6 s camera move to the cutter view. Cutting input only
		// begins in OnCameraMoveFinish, once the move ends.
		boardTools.DesactivateTools();
		DesactivateBoardToolColliders();
		PrepareSliceableIngredient();
		// Static event; OnCameraMoveFinish unsubscribes itself, so the handler runs once per knife
		// touch.
		CameraHelper.OnCameraMoveFinish+=OnCameraMoveFinish;
		CameraHelper.MoveCameraGradually(Camera.main,cutterCamera,0.6f);
		boardTools.HideCrossOnGratter();
	}

	private void OnCameraMoveFinish() {
		ActivateTrailKit();
		GetComponentInChildren<CuttingTotorial>().StartDetecting();
		GetComponentInChildren<CuttingHandler>().SetStartCutting(true);
		CameraHelper.OnCameraMoveFinish-=OnCameraMoveFinish;
	}
	
	private void PrepareSliceableIngredient() {
		ingredientInUse.PrepareSliceableIngredient();
	}
	
	public void OnGratterTouch() {
		// False when there is no ingredient or when the ingredient disallows grating; both cases
		// play the red cross animation instead.
		if(IsIngredientGrattable()) {
			CameraHelper.MoveCameraGradually(Camera.main,gratterCamera,0.6f);
			PrepareGrattableIngredient();
			MoveIngredientToGratterPosition();
			DesactivateBoardToolColliders();
		} else {
			boardTools.PlayRedCrossAnimation();
		}
	}
	
	private void MoveIngredientToGratterPosition() {
		Vector3 position = new Vector3(0f,0f,0f);
		// Both values are assigned by GetIngredientTargetTransform before they are used.
		Quaternion rotation = new Quaternion(0f,0f,0f,0f);
		GetIngredientTargetTransform(out position,out rotation);
		iTween.MoveTo(ingredientInUse.gameObject,iTween.Hash("position",position,"time",0.5f,"easetype",iTween.EaseType.easeOutCubic));
		// Both tweens last 0.5 s. Only the rotation tween calls back, invoking OnIngredientReady
		// on this object, which then moves the grater.
		iTween.RotateTo(ingredientInUse.gameObject,iTween.Hash("rotation",rotation.eulerAngles,"time",0.5f,"easetype",iTween.EaseType.easeOutCubic,"oncompletetarget",gameObject,"oncomplete","OnIngredientReady"));
	}
	
	/// <summary>
	/// Computes the pose that puts the ingredient's grater point on the board's
	/// grattedPositionPoint without keeping any change. It translates the ingredient by the offset
	/// between the two points, then rotates it about its grater point so that point's right axis
	/// matches the target's. It reads the resulting pose and restores the original transform.
	/// </summary>
	private void GetIngredientTargetTransform(out Vector3 position, out Quaternion rotation) {
		
		Vector3 originalPosition = ingredientInUse.transform.position;
		Quaternion originalRotation = ingredientInUse.transform.rotation;
		Transform gratterPoint = ingredientInUse.GetGratterTransform();
		Transform gratterRef = transform.Find("gratterPosition");
		Transform gratterTargetPoint = gratterRef.Find("grattedPositionPoint");
		
		Vector3 trans = gratterTargetPoint.position - gratterPoint.position; 
		// Translate defaults to local space, so the offset matches the world offset only while the
		// ingredient is unrotated, as it is after PutIngredientOnTheBoard.
		ingredientInUse.transform.Translate(trans);

		Quaternion quaternionRotation = 
			Quaternion.FromToRotation(gratterPoint.transform.right,gratterTargetPoint.transform.right);
		float degree=0f;
		Vector3 directon = Vector3.zero;
		// The rotation is split into an angle and an axis so it can be applied about the grater
		// point instead of the ingredient's pivot.
		quaternionRotation.ToAngleAxis(out degree,out directon);
		ingredientInUse.transform.RotateAround(gratterPoint.position,directon,degree);
		position = ingredientInUse.transform.position;
		rotation = ingredientInUse.transform.rotation;

		ingredientInUse.transform.position = originalPosition;
		ingredientInUse.transform.rotation = originalRotation;
	}

	private void OnIngredientReady() {
		// Removing first keeps one subscription over repeated gratings.
		gratterPosition.OnGratterReady-=OnGratterReady;
		gratterPosition.OnGratterReady+=OnGratterReady;
		gratterPosition.MoveGratter();
	}
	
	private void OnGratterReady() {
		GratterPosition gratterPosition = GetComponentInChildren<GratterPosition>();
		gratterPosition.ActivateGratter();
		PrepareGratter();
	}
	
	private bool IsIngredientGrattable() {
		if(ingredientInUse != null) {
			return ingredientInUse.IsAllowGratted();
		}
		return false;
	}
	
	private void PrepareGratter() {
		// Enables the grater motion collider and resets its grated count to 0 before giving the
		// current ingredient to the grater generator.
		GratterMotion gm = CookingSceneObjectHelper.GetInstance().GetGratterMotion();
		gm.collider.enabled = true;
		gm.SetGrattedCount(0);

		CookingSceneObjectHelper.GetInstance().GetGratterPosition().SetGratterGenerator(ingredientInUse);

	}
	
	private void PrepareGrattableIngredient() {
		ingredientInUse.PrepareGrattableIngredient();
	}
	
	/// <summary>
	/// The first call builds and caches the copy; later calls return the same object until
	/// EndGrattingScene clears it.
	/// </summary>
	public GameObject GetGrattedIngredientInstance() {
		if(grattedIngredientInstance==null) {
			grattedIngredientInstance = GenerateGrattedIngredient();
		}
		return grattedIngredientInstance;
	}

	/// <summary>
	/// Spawns the grated prefab at the current ingredient's pose, copies the ingredient's
	/// properties, swaps it into the cooking scene and ingredient lists, and registers it with the
	/// listener. The prefab must carry a GrattedIngredient component.
	/// </summary>
	private GameObject GenerateGrattedIngredient() {
		
		GameObject newIngredient = (GameObject) Instantiate(grattedIngredientPrefab.gameObject,ingredientInUse.transform.position,
		                                                   ingredientInUse.transform.rotation);
		GrattedIngredient grattedIng = newIngredient.GetComponent<GrattedIngredient>();
		IngredientBase ingredient = grattedIng as IngredientBase;
		TransferIngredientProperties(ingredient);
		ReplaceIngredientInCookingScene(ingredient);
		ListenToNewIngredient(ingredient);
		
		return grattedIng.gameObject;
	}

	private void TransferIngredientProperties(IngredientBase newGrattedIngredient) {
		newGrattedIngredient.color = ingredientInUse.color;
		newGrattedIngredient.ingredientType = ingredientInUse.ingredientType;
		newGrattedIngredient.colorStrenght = ingredientInUse.colorStrenght;
		newGrattedIngredient.mixtureType = ingredientInUse.mixtureType;
		newGrattedIngredient.SetPlateOnTable(ingredientInUse.GetPlateOnTable());
	}
	
	/// <summary>
	/// Does nothing when no CookingScene is found. Otherwise the old ingredient is removed from
	/// IngredientsHelper before the new one is added.
	/// </summary>
	private void ReplaceIngredientInCookingScene(IngredientBase newGrattedIngredient) {
		CookingScene cookingScene = SceneStepManager.GetSceneByType(SceneType.CookingScene) as CookingScene;
		if(cookingScene!=null) {
			cookingScene.SetIngredientInUse(newGrattedIngredient);
			IngredientsHelper.RemoveIngredient(ingredientInUse);
			IngredientsHelper.AddIngredient(newGrattedIngredient);
			
			cookingScene.SwitchIngredientInUse(newGrattedIngredient);


		}
	}
	
	private void ListenToNewIngredient(IngredientBase newGrattedIngredient) {
		IngredientListenerInCookingScene ingredientListener = 
			CookingSceneObjectHelper.GetInstance().GetIngredientListenerInCookingScene();
		
		// Registration is skipped when the helper returns no listener.
		if(ingredientListener!=null) {
			ingredientListener.AddIngredientToListenTo(newGrattedIngredient);
		}
	}
	
	// On ingredient's gratted and it's time to exit current scene
	public void OnIngredientGratted() {
		UtensilDone();
	}
	
	public IngredientBase GetIngredient() {
		return ingredientInUse;
	}

	public Color GetIngredientColor() {
		return ingredientInUse.GetIngredientColor();
	}
	
	public override Vector3 GetIngredientLabelPosition() {
		return transform.FindChild("ingredientLabelPosition").transform.position;
	}

	public void DisplayDoneButton() {
		CookingScene scene = SceneStepManager.GetSceneByType(SceneType.CookingScene) as CookingScene;
		// Shown only while a CookingScene exists and only once per round. The cutting-board scene
		// must resolve to a UtensilScene.
		if(scene!=null && !doneButtonDisplayed) {
			UtensilScene utensilScene = 
				SceneStepManager.GetSceneByType(SceneType.CuttingBoardScene) as UtensilScene;
			utensilScene.ShowUIDoneButton();
			doneButtonDisplayed = true;
		}
	}

	public override void PlayUtensilAnimation() {
		PlaySound("boardshake");
		base.PlayUtensilAnimation();
		Animation[] anims = GetComponentsInChildren<Animation>();
		foreach(Animation a in anims) {
			// Every child animation plays except the grater demo clip, which gratterParent starts
			// and stops separately.
			if(a.clip.name != "gratterDemoAnimation") {
				a.Play();
			}
		}
	}
	
	public override void StopUtensilAnimation() {
		
	}

	public void PlaySound(string name) {
		// Plays each child AudioSource whose GameObject name equals the given name; when nothing
		// matches, nothing plays. audioSources is filled in Start.
		foreach(AudioSource source in audioSources) {
			if(source.name == name) {
				source.Play();
			}
		}
	}
}
