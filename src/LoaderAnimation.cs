/*
 * Drives one loader panel. MoveIn tweens the panel to appearTransform, then starts the loading
 * clip and the loader's LoadingEmpty coroutine. At the end of each clip pass it checks
 * levelLoaded, and once LevelLoaded has been called the panel tweens to disappearTransform. It
 * then switches scene through SceneStepManager with AsianKitchenLoader.nextSceneType and resumes
 * the loader. Because the check only runs at the end of a pass, moving out can wait up to one clip
 * length after loading finishes.
 */
using UnityEngine;

public class LoaderAnimation : MonoBehaviour
{
    [SerializeField]
    private CustomLoader loader;
    [SerializeField]
    private Animation animation;
    private string animationName = "loading";
    private float animationTime;
    [SerializeField]
    private Transform appearTransform;
    [SerializeField]
    private Transform disappearTransform;
    [SerializeField]
    private float appearDissappearTime = 0.5f;
    [SerializeField]
    private LeanTweenType moveInOutEaseType = LeanTweenType.easeInOutSine;
    private bool levelLoaded;

    private void Awake()
    {
        AnimationState animState = animation[animationName];
        // The clip length sets how often CheckIfLevelLoaded runs.
        animationTime = animState.clip.length;
    }

    private void Play()
    {
        animation.Play(animationName);
        // The clip is replayed by Invoke rather than looped, so each pass ends with a chance to
        // check for completion.
        Invoke("CheckIfLevelLoaded", animationTime);
    }

    private void Stop()
    {
        animation.Stop(animationName);
    }

    private void CheckIfLevelLoaded()
    {
        if (levelLoaded)
        {
            MoveOut();
        }
        else
        {
            Play();
        }
    }

    public void GoToSecond(float progress)
    {
    }

    public void MoveIn()
    {
        LeanTweenParams leanTweenParams = new LeanTweenParams();
        leanTweenParams.easeType = moveInOutEaseType;
        leanTweenParams.onComplete = "OnCompleteMovingIn";
        leanTweenParams.onCompleteTarget = gameObject;

        LeanTween.move(gameObject, appearTransform.position, appearDissappearTime, leanTweenParams.ToHash());
    }

    void OnCompleteMovingIn()
    {
        Play();
        // The coroutine is started on this panel, so it runs under this object rather than under
        // the loader.
        StartCoroutine(loader.LoadingEmpty());
    }
    
    public void LevelLoaded()
    {
        levelLoaded = true;
    }
	
	
	public void MoveOut()
    {
        LeanTweenParams leanTweenParams = new LeanTweenParams();
        leanTweenParams.easeType = moveInOutEaseType;
        leanTweenParams.onComplete = "OnCompleteMovingOut";
        leanTweenParams.onCompleteTarget = gameObject;

        LeanTween.move(gameObject, disappearTransform.position, appearDissappearTime, leanTweenParams.ToHash());
    }

    void OnCompleteMovingOut()
    {
        // Reads the scene type stored by AsianKitchenLoader.LoadScene before this load began.
        SceneStepManager.GoToScene(AsianKitchenLoader.nextSceneType);
        loader.ResumeAnimation();
    }
}
