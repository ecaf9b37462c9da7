/*
 * Runs the step that moves cut pieces onto the plate. When the camera is ready, the pieces
 * gathered by Sushi.DisableCutting are fetched and each is made draggable. Each piece gets a box
 * collider the size of its seaweed collider, a Drag3d using this step's camera, a kinematic
 * rigidbody with rotation frozen, and a DragControll tied to the plate. Its ingredient colliders
 * are turned off and it is registered with the drag bounds. StepFinished reports to the scene at
 * once and makes the pieces kinematic again half a second later.
 */
using UnityEngine;

public class Step4f : MonoBehaviour {

    [SerializeField]
    private SushiScene sushiScene;
    [SerializeField]
    private Camera PutCuttedSushiCamera;
    [SerializeField]
    private PlateForSushi plate;
    [SerializeField]
    private Sushi sushi; // to get cutted sushi from here

    private SplitForMaki[] cuttedsushies;
    private Panda drpanda;
    private BoundsLimitsForDrag3d dragLimits;

	// Use this for initialization
	void Start () {
        dragLimits = GetComponentInChildren<BoundsLimitsForDrag3d>();
	}
	
	

    #region API
    public void InitializeStep()
    {
        sushiScene.MoveCameraTo(PutCuttedSushiCamera, gameObject, "PutCuttedSushiCameraDone");
        plate.PlayTakeOutPlateAni();
        drpanda = Panda.GetInstance();

    }
    #endregion

    void OnCameraReady(string MoveName)
    {
        if (MoveName == "PutCuttedSushiCameraDone")
        {
            // camera is ready, can get cutted sushi from sushi
            cuttedsushies = sushi.GetSplitForMaki();

            // prepare this sushi for dragging
            PreparesushiForDragging();
        }
    }

    void PreparesushiForDragging()
    {
        foreach (SplitForMaki sushi in cuttedsushies)
        {
            // Pieces destroyed earlier compare equal to null in Unity, so they are skipped.
            if (sushi != null)
            {
                // add collider
                BoxCollider boxCollider = sushi.gameObject.AddComponent<BoxCollider>();
                boxCollider.isTrigger = false;
                // Only the size is copied from the SeaweedAndRice collider; the new box keeps its
                // default centre.
                boxCollider.size = sushi.transform.FindChild("SeaweedAndRice").GetComponent<BoxCollider>().size;

                // add Drag3d
                Drag3d drag = sushi.gameObject.AddComponent<Drag3d>();
                drag.normal.y = 1;
                drag.overrideCamera = PutCuttedSushiCamera;
                //add rigid body
                Rigidbody rigidBody = sushi.gameObject.AddComponent<Rigidbody>();
                // With gravity off, kinematic set and rotation frozen, the piece moves only when
                // dragged, not under physics.
                rigidBody.useGravity = false;
                rigidBody.isKinematic = true;
                rigidBody.constraints = RigidbodyConstraints.FreezeRotation;


                // add direct control
                DragControll directControll = sushi.gameObject.AddComponent<DragControll>();
                directControll.plate = plate;
                directControll.RecordStartScale();

                //disable all ingredients's collider
                IngredientForMaki[] ingredients = sushi.GetComponentsInChildren<IngredientForMaki>();
                foreach (IngredientForMaki ingredient in ingredients)
                {
                    // Turning off the ingredient colliders leaves the new box as the piece's only
                    // target for drag input.
                    ingredient.collider.enabled = false;
                }

                dragLimits.AddListenerForGameObject(sushi.gameObject);

            }
        }
    }

    public void StepFinished()
    {
        Invoke("FreezeSushi", 0.5f);
        sushiScene.Step4fFinished();

        // This uses the shared Panda instance, not the drpanda field stored in InitializeStep.
        Panda.GetInstance().StartEyeFollowFinger();
    }

    void FreezeSushi()
    {
        foreach (SplitForMaki sushi in cuttedsushies)
        {
            sushi.rigidbody.isKinematic = true;
        }
    }
}
