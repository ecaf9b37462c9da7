/*
 * Runs step one: the rice is placed and spread, and the seaweed is laid on the board, in either
 * order. Each camera move is requested from SushiScene with this object and a name, and
 * OnCameraReady branches on those same names. After the rice is placed, the spread view opens and
 * the rice collider is enabled. When spreading ends, the start view returns, and the step finishes
 * if the seaweed is already down; otherwise seaweed dragging and its hint start. Placing the
 * seaweed finishes the step only if the rice is already on the board.
 */
using UnityEngine;

public class Step1 : MonoBehaviour {

    [SerializeField]
    private SushiScene sushiScene;
    [SerializeField]
    private Camera spreadRiceCamera;
    [SerializeField]
    private Camera startCamera;
    [SerializeField]
    private Sushi sushi;
    [SerializeField]
    private GameObject RestSeaweeds;
    [SerializeField]
    private GameObject RiceContainer;
    [SerializeField]
    private GameObject SeaweedAniController;

    private Seaweed seaweed;
    private Rice rice;
    /// <summary>
    /// This is cleared only when PutSeaweedDone finishes the step. If the step ends through the
    /// SpreadRiceDone path, it stays true.
    /// </summary>
    private bool isSeaweedOutSide = true;
    void Awake()
    {
        seaweed = GetComponentInChildren<Seaweed>();
        rice = GetComponentInChildren<Rice>();
    }

    public void EnableSeaWeedAndRiceDrag()
    {
		seaweed.GetComponent<Drag3d>().enabled = true;
		rice.GetComponent<Drag3d>().enabled = true;
    }


    void PutRiceDone()
    {
        // The rice is parented under the sushi so it follows the roll in later steps.
        rice.transform.parent = sushi.transform;
        // move the rice container away
        RiceContainer.animation.Play("MoveRiceContainer");

        sushiScene.MoveCameraTo(spreadRiceCamera, gameObject, "PutRiceDone");
        // set the rice to on the board
        rice.SetIsOnBoard(true);
        // The seaweed hint is stopped while the rice is being spread, and restarted by
        // SpreadRiceDone or OnCameraReady.
        SeaweedStopHint();
    }

    void PutSeaweedDone()
    {
        RestSeaweeds.animation.Play();
        // Disabling the seaweed collider stops it from being picked up again once it is placed.
        seaweed.collider.enabled = false;

        if (rice.GetIsOnBoard())
        {
            // move away seaweed and rice contaienr
            MoveAwaySeaweedAndRiceContainer();
            sushiScene.Step1Finished();
            isSeaweedOutSide = false;
        }

    }

    public void SpreadRiceDone()
    {

        sushiScene.MoveCameraTo(startCamera, gameObject, "SpreadRiceDone");
        SeaweedShowHint();
    }

    void OnCameraReady(string MoveName)
    {
        // move finish, 
        // 2 case, put rice down, or spread rice
        if (MoveName == "PutRiceDone")
        {
            // enable spread rice
            rice.collider.enabled = true;
        }

        if (MoveName == "SpreadRiceDone")
        {
            // disable the rice colider, cos the camera is static now
            rice.collider.enabled = false;

            // check if seaweed has being dragged
            if (seaweed.GetIsOnBoard())
            {
                sushiScene.Step1Finished();
            }
            else
            {
                // enable the drag seaweed
                seaweed.EnableDrag();
                SeaweedShowHint();
            }


        }
    }


    void MoveAwaySeaweedAndRiceContainer()
    {
    }


    public bool GetIsSeaweedOutSide()
    {
        return isSeaweedOutSide;
    }

    private void RiceShowHint()
    {
        riceContainer riceScript = RiceContainer.GetComponent<riceContainer>();
        riceScript.isAniStart = true;
        riceScript.lastplaytime = Time.time + 2f;
    }

    private void SeaweedShowHint()
    {
        // The controller is looked up among the assigned object's children on every call, not
        // cached.
        SeaweedAniController theSeaweedAniController = this.SeaweedAniController.GetComponentInChildren<SeaweedAniController>();
        theSeaweedAniController.isAniStart = true;
        theSeaweedAniController.lastPlayedTime = Time.time + 1f;  
    }

    private void SeaweedStopHint()
    {
        SeaweedAniController theSeaweedAniController = this.SeaweedAniController.GetComponentInChildren<SeaweedAniController>();
        theSeaweedAniController.isAniStart = false;
    }

    public void RiceAndSeaweedShowHint()
    {
        RiceShowHint();
        SeaweedShowHint();
    }

}
