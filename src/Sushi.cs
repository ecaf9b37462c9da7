/*
 * Holds the roll's state across the steps. In step two it counts filled ingredient slots and shows
 * the Done button. During rolling it hides and shows the ingredients. Before cutting it adds split
 * components to the ingredients, and after cutting it gathers every cut piece. In step five it
 * moves each piece onto the plate as one draggable unit. cuttedSushis is filled only by
 * DisableCutting and then read by PlaceThePiecesOfSushi, GetSplitForMaki and OnCondimentsDone, so
 * those must run after it.
 */
using UnityEngine;
public class Sushi : MonoBehaviour {
	
	
	[SerializeField]
	private SushiScene sushiScene;
	
	[SerializeField]
	private Collider DetectorCollider;
	[SerializeField]
	private Seaweed Oldseaweed;
	[SerializeField]
	private GameObject seaweed;
	[SerializeField]
	private GameObject rice;
	[SerializeField]
	private GameObject headFlag;
	[SerializeField]
	private GameObject tailFlag;
	[SerializeField]
	private Conveyor conveyor;
	[SerializeField]
	private Step4 step4;
    [SerializeField]
    private PlateForSushi plate;

    [SerializeField]
    private AudioSource PutIngredientDoneSound;
    [SerializeField]
    private AudioSource PutSushiDoneSound;

    private IngredientSlot[] ingredientSlots;
    private IngredientForMaki[] ingredientsForMaki;
    /// <summary>
    /// This counts down as new ingredients land. The third one (6 to 5 to 4 to 3) brings it below 4
    /// and shows Done, and reaching 0 ends the step without a touch.
    /// </summary>
    private int emptySlotNumber = 6; // six slot in total
    private bool isIngredientsDisactived = false;
	private bool isDoneButtonShown = false;
    
    private SplitForMaki[] cuttedSushis;
	
	private float width;
	
	private	SushiDish sushiDish;
	// Use this for initialization
	void Start () {
       
        sushiDish = plate.GetComponent<SushiDish>();
        ingredientSlots = GetComponentsInChildren<IngredientSlot>();
		
		// This is the roll's length along z, from the tail flag to the head flag, which
		// DisActiveIngredients uses to turn a position into a fraction.
		width = headFlag.transform.position.z - tailFlag.transform.position.z;
	}


	void OnDestroy(){
        AsianKitchenButton doneButton = AsianKitchenUI.GetUIButtonByType(UIButtonType.Done);
        if(doneButton.IsVisible()){
            doneButton.OnUIButtonTouch -= OnUIButtonDoneTouch;
            doneButton.HideButton();
        }
		
	}
	
	#region API

    /// <summary>
    /// Returns the first empty slot in child order, or null when all slots are filled.
    /// </summary>
    public IngredientSlot GetEmptySlot()
    {
        foreach(IngredientSlot slot in ingredientSlots){
			if(slot.GetSlotState() == IngredientSlot.State.Empty)
            return slot;
		}
        return null;
    }
	
    public void PutIngredientDone(IngredientForMaki ingredientForMaki)
    {
		// An ingredient moved again after landing only gets its collider back and does not use up
		// another slot. Both paths still play the sound and pass it to the dish.
		if(ingredientForMaki.state == IngredientForMaki.State.OnTheBoard){
            ingredientForMaki.collider.enabled = true;
		}
		else{
			emptySlotNumber--;
            ingredientForMaki.collider.enabled = true;
			ingredientForMaki.state = IngredientForMaki.State.OnTheBoard;
			if(emptySlotNumber < 4 &&!isDoneButtonShown){
				AsianKitchenButton doneButton = AsianKitchenUI.GetUIButtonByType(UIButtonType.Done);
				doneButton.ShowButton();
				doneButton.OnUIButtonTouch += OnUIButtonDoneTouch;
				isDoneButtonShown = true;
			}
			
			if(emptySlotNumber == 0){
                PutIngredientsFinished();
			}
		}
        PutIngredientDoneSound.Play();
        sushiDish.AddIngredientToList(ingredientForMaki);
    }

	void OnUIButtonDoneTouch(UIButtonType buttonType){
		PutIngredientsFinished();
	}
	
	/// <summary>
	/// This is reached either from Done or when the last slot fills. In both cases the handler is
	/// removed, so a later touch does not end the step twice.
	/// </summary>
	void PutIngredientsFinished(){
		 AsianKitchenUI.GetUIButtonByType(UIButtonType.Done).OnUIButtonTouch -= OnUIButtonDoneTouch;
        AsianKitchenUI.GetUIButtonByType(UIButtonType.Done).HideButton();
        conveyor.StopRotating();
        OnMakiPutIngredientsDone();
	}

    public void RollSushiDone()
    {
		SetActiveIngredients(true);
        sushiScene.Step3Finished();
    }

    

    //for maki, adjust ingredients local rotation
    void AdjustIngredientsSize()
    {
        foreach (IngredientSlot slot in ingredientSlots)
        {
            IngredientForMaki ingredient = slot.GetComponentInChildren<IngredientForMaki>();
            if (ingredient != null)
            {
                ingredient.transform.localScale = slot.ingredientTransform.localScale;
                ingredient.transform.localRotation = slot.ingredientTransform.localRotation;
            }
        }
    }

    public void GetReadyForCutting()
    {
        //enable cutting script 
       		this.GetComponent<SplitForMaki>().enabled = true;
          IngredientForMaki[] tempIngredientForMaki = GetComponentsInChildren<IngredientForMaki>();
				
			foreach (IngredientForMaki tempIngredil in tempIngredientForMaki)
			{
				ShatterTool testShatter = tempIngredil.gameObject.AddComponent<ShatterTool>();
				TargetUvMapper uvMapper = tempIngredil.gameObject.AddComponent<TargetUvMapper>();
				uvMapper.targetStart = new Vector2(0.5f,0);
				uvMapper.targetSize = new Vector2(0.5f,1);
				uvMapper.square = true;
				uvMapper.centerMeshOrigo = true;
		
			}
    }

	/// <summary>
	/// Removing an ingredient frees a slot and restarts the conveyor. When all six slots are empty
	/// again, the Back button is hidden.
	/// </summary>
	public void IncreaseEmptySlotNumber()
	{
        conveyor.StartRotating();
		emptySlotNumber ++;
		if(emptySlotNumber == 6){
            AsianKitchenUI.GetUIButtonByType(UIButtonType.Back).HideButton();
		}
	}

    public void DisableIngredientsDrag()
    {
        // Destroy takes effect at the end of the frame. The state is marked InSushi right away.
        IngredientForMaki[] ingredients = GetComponentsInChildren<IngredientForMaki>();
        foreach (IngredientForMaki ingredient in ingredients)
        {
            Destroy(ingredient.GetComponent<Drag3d>());
            Destroy(ingredient.GetComponent<UnityInputDetectorBehaviour>());
            ingredient.collider.enabled = true;
            ingredient.state = IngredientForMaki.State.InSushi;
        }
    }
    #endregion
	//used in step2 after little animation
	public void DisActiveIngredients(float animationTime)
    {
		// The cache is built only while the ingredients are active, because
		// GetComponentsInChildren skips inactive objects. It is kept so ingredients hidden here
		// can be shown again later.
		if(ingredientsForMaki == null)
			ingredientsForMaki = GetComponentsInChildren<IngredientForMaki>();
        foreach (IngredientForMaki ingredient in ingredientsForMaki)
        {

			// This computes the ingredient's fraction of the way from tail to head and hides it
			// once that fraction falls below animationTime + 0.1. With width 2 and an ingredient
			// 0.5 from the tail, the fraction is 0.25, so at animationTime 0.2 it is hidden
			// because 0.25 < 0.3.
			if(((ingredient.transform.position.z - tailFlag.transform.position.z)/width) < (animationTime + 0.1f)){
                ingredient.gameObject.SetActive(false);
                ingredient.rigidbody.isKinematic = true;
			}
        }

    }
	
	//used in step3 when sushi rolled		
	public void SetActiveIngredients(bool flag){
		
		if(flag){
			isIngredientsDisactived = false;
		}else{
			
			isIngredientsDisactived = true;
		}
		
		if(ingredientsForMaki == null)
			ingredientsForMaki = GetComponentsInChildren<IngredientForMaki>();
		
		foreach (IngredientForMaki ingredient in ingredientsForMaki)
        {
            // Any swap mesh is applied on every call, whether showing or hiding.
            if (ingredient.swapMesh != null)
            {
                ingredient.GetComponent<MeshFilter>().mesh = ingredient.swapMesh;
            }
			ingredient.gameObject.SetActive(flag);
			if(flag){
				//fix the position for fish
				ingredient.transform.localPosition = Vector3.zero;
				ingredient.renderer.enabled = true;
				//disable the second level renderer for fish
				ingredient.GetComponentInChildren<Animation>().GetComponentInChildren<Renderer>().enabled = false;
			}
				
		}
		
	}
	
	//used by step2 to check if it is done
	public bool GetIsIngredientsDisactived(){
		return isIngredientsDisactived; 
	}
	
	public void DisableCutting(){
		// This searches the whole scene object, not just this roll, because cut pieces are created
		// next to this object, under its parent. The loops below touch only each piece's direct
		// children.
		cuttedSushis = sushiScene.GetComponentsInChildren<SplitForMaki>();
        foreach (SplitForMaki cutSushi in cuttedSushis)
        {
            cutSushi.enabled = false;
            foreach(Transform child in cutSushi.transform)
            {
				
                BoxCollider childBoxCollider = child.GetComponent<BoxCollider>();
                if (childBoxCollider != null)
                {
                    childBoxCollider.enabled = false;
                }
				//fix crash for empty box
				ShatterTool childShatterTool  = child.GetComponent<ShatterTool>();
				if(childShatterTool != null){
					Destroy(childShatterTool);
				}
				
				TargetUvMapper targetUvMapper  = child.GetComponent<TargetUvMapper>();
				if(targetUvMapper != null){
					Destroy(targetUvMapper);
				}
				
            }
			
        } 
	}
	
	public void PlaceThePiecesOfSushi(){
        foreach(SplitForMaki cutSushi in cuttedSushis){
            // This sets each piece's world rotation to 90 degrees about z.
            cutSushi.transform.rotation = Quaternion.Euler(new Vector3(0,0,90));
        }
	}


    public SplitForMaki[] GetSplitForMaki()
    {
        return cuttedSushis;
    }

 #region step2 can see, done in sushi step
	private void OnMakiPutIngredientsDone()
	{
		sushiScene.Step2Finished();
		DetectorCollider.enabled = false;
	}
#endregion

    private void OnCuttingSushiDone()
    {
        DisableCutting();
		step4.GetComponentInChildren<SlashLineInSushi>().CuttingDone();
		step4.StepFinished();

    }

    public void OnCondimentsDone()
    {
        foreach (SplitForMaki cutSushi in cuttedSushis)
		{
				// Each piece is wrapped in its own new parent under the plate's take-out tray.
				GameObject sushiParent = new GameObject("sushiParent");
				sushiParent.transform.parent = plate.takeOutTray.transform;
				cutSushi.transform.parent = sushiParent.transform;
			
			
			  // This is the box collider Step4f added to the piece.
			  cutSushi.collider.enabled = false;
			
	
			IngredientForMaki[] tempIngredientForMaki = cutSushi.GetComponentsInChildren<IngredientForMaki>();
			
			//combine ingredients to 
			Transform tempSusy = cutSushi.transform.FindChild("SeaweedAndRice");
			BoxCollider deletedBoxCollider = tempSusy.GetComponent<BoxCollider>();
			if(deletedBoxCollider != null)
				Destroy(deletedBoxCollider);
			
			foreach (IngredientForMaki ingredient in tempIngredientForMaki)
			{
				
				// Ingredients are moved under SeaweedAndRice so each piece moves as one unit with
				// PieceDragBehavior. The SeaweedAndRice box collider is removed before that.
				ingredient.transform.parent = tempSusy;
			}
		
			GameObject CuttedSushi = cutSushi.gameObject;
			CuttedSushi.AddComponent<PieceDragBehavior>();	
			
			Destroy(CuttedSushi.GetComponent<SplitForMaki>());
			Destroy(CuttedSushi.GetComponent<DragControll>());
			
        }


        // The plate shrinks two seconds later, while the wall, dish registration and step report
        // happen now.
        Invoke("ChangePlateSize", 2);
        Destroy(plate.transform.FindChild("Wall").gameObject);
        SushiSceneObjectHelper.GetInstance().AddAPreparedDish(plate.GetComponent<SushiDish>());
        sushiScene.Step5Finished();
    }

    private void ChangePlateSize()
    {
        // This leaves the plate in the same state as SushiFinalScene.FinalUtensilDone: scale 0.7,
        // tray at the plate's origin and no VectorCam object.
        plate.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        plate.takeOutTray.transform.localPosition = Vector3.zero;
        
        if(GameObject.Find("VectorCam"))
            Destroy(GameObject.Find("VectorCam"));

    }

	
}
