/*
 * Runs step four, cutting the roll. Once the cut camera is ready, the sushi is prepared for
 * cutting and the slash line is set up. The step is then marked started, which SplitForMaki checks
 * before it reads any drag. Each cut calls AddCutTime. The fifth cut disables cutting, tells the
 * slash line cutting is done, and reports the step finished to the scene half a second later.
 */
using UnityEngine;
public class Step4 : MonoBehaviour {
    [SerializeField]
    private SushiScene sushiScene;
    [SerializeField]
    private Camera cutCamera;
    [SerializeField]
    private Sushi sushi;
	[SerializeField]
	private AudioSource cutSushiSound;

    private int cutTime = 0;
    private bool isStepStarted;
    private SlashLineInSushi slashLine;

	// Use this for initialization
	void Start () {
        slashLine = GetComponentInChildren<SlashLineInSushi>();
	}

    public void InitializeStep()
    {
        sushiScene.MoveCameraTo(cutCamera, gameObject, "GetCutCameraReady");
    }

    void OnCameraReady(string name)
    {
        if (name == "GetCutCameraReady"){
            sushi.GetReadyForCutting();
            slashLine.Initailization();
        }
        // This is set on every camera-ready call, whatever the move name.
        isStepStarted = true;
    }

    public bool GetIfStepStarted()
    {
        return isStepStarted;

    }

    public void AddCutTime()
    {
        cutTime++;
		cutSushiSound.Play();
        // The check is equality, so the finishing sequence runs only on the call that brings the
        // count to exactly 5.
        if (cutTime == 5)
        {
            sushi.DisableCutting();
            // The slash line is looked up again here instead of using the slashLine field cached
            // in Start.
            GetComponentInChildren<SlashLineInSushi>().CuttingDone();
			Invoke("StepFinished",0.5f);
        }
    }
		
	void OnCuttingSushiDone(){
		
		StepFinished();
	}
	
    public void StepFinished()
    {
        sushiScene.Step4Finished();
    }
}
