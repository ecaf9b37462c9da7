/*
 * Runs step three, rolling the sushi. InitializeStep asks for the roll camera. When the
 * "RollSushiCamera" move is reported ready, the step is marked started, the bamboo mat's collider
 * is enabled, the rice switches to its rolled form and the mat's hint animation plays.
 * StepFinished hides the mat and the arrow hint and disables the cutting board collider; it does
 * not clear isStepStart.
 */
using UnityEngine;

public class Step3 : MonoBehaviour {

    [SerializeField]
    private SushiScene sushiScene;
    [SerializeField]
    private Camera rollSushiCamera;

    [SerializeField]
    private Seaweed seaweed;
    [SerializeField]
    private Rice rice;
    [SerializeField]
    private Collider cuttingboardCollider;

    private BambooMat bambooMatControll;
    private ArrowHead arrowHeadControl;
    public bool isStepStart = false;
   



    void Awake()
    {
        bambooMatControll = GetComponentInChildren<BambooMat>();
        arrowHeadControl = GetComponentInChildren<ArrowHead>();
    }

    public void InitializeStep()
    {
		sushiScene.MoveCameraTo(rollSushiCamera, gameObject, "RollSushiCamera");

    }

    void OnCameraReady(string moveName)
    {
        if (moveName == "RollSushiCamera")
        {
            isStepStart = true;
			bambooMatControll.collider.enabled =true;
			rice.ChangeToRollRice();
            bambooMatControll.PlayHitAnimation();
        }
    }

    public void StepFinished()
    {
        bambooMatControll.gameObject.SetActive(false);
        arrowHeadControl.HideArrowHint();
        cuttingboardCollider.enabled = false;
    }

    public bool GetIsStepStart()
    {
        return isStepStart;
    }
    
}
