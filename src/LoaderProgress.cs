/*
 * Shows loading with a marker moved vertically between two transforms, plus a group of sprites
 * faded with LeanTween. The sprites start invisible. FadeIn raises them to full alpha and then
 * starts the loader's LoadingEmpty coroutine. FadeOut lowers them to zero, then goes to the next
 * scene and resumes the loader. Only the marker's y coordinate changes; x and z stay where they
 * are.
 */
using UnityEngine;

public class LoaderProgress : MonoBehaviour
{
    [SerializeField]
    private CustomLoader loader;
    [SerializeField]
    private Transform progressStartPosition;
    [SerializeField]
    private Transform progressEndPosition;
    [SerializeField]
    private GameObject currentProgress;
    [SerializeField]
    private tk2dSprite[] loaderObjects;
    [SerializeField]
    private LeanTweenType fadeInOutEaseType = LeanTweenType.easeInOutSine;
    [SerializeField]
    private float fadeTime = 0.7f;
    private float deltaPosition;

    private void Awake()
    {
        // Only the vertical distance is kept, and it is computed once, so moving the end
        // transforms later has no effect on the scale.
        deltaPosition = (progressEndPosition.position - progressStartPosition.position).y;
    }

    private void Start()
    {
        // Hides all loader sprites until FadeIn is called.
        UpdateFade(0f);
    }

    public void Initialize()
    {
        SetToZero();
    }

    public void UpdateProgressBar(float progress)
    {
        Vector3 newPosition = currentProgress.transform.position;
        // Example: start y 2 and end y 6 give deltaPosition 4, so progress 0.25 puts the marker at
        // y 3. Values outside 0 to 1 move it past the ends.
        float yPosition = deltaPosition * progress + progressStartPosition.position.y;
        newPosition.y = yPosition;
        currentProgress.transform.position = newPosition;
    }

    public void SetToZero()
    {
        UpdateProgressBar(0f);
    }

    public void SetToFull()
    {
        UpdateProgressBar(1f);
    }

    private void UpdateSpriteAlpha(tk2dSprite sprite, float alpha)
    {
        Color c = sprite.color;
        c.a = alpha;
        sprite.color = c;
    }

    private void UpdateFade(float alpha)
    {
        foreach (tk2dSprite loaderObject in loaderObjects)
        {
            UpdateSpriteAlpha(loaderObject, alpha);
        }
    }

    public void FadeIn()
    {
        LeanTweenParams leanTweenParams = new LeanTweenParams();
        leanTweenParams.easeType = fadeInOutEaseType;
        leanTweenParams.onCompleteTarget = gameObject;
        // LeanTween calls OnCompleteFadingIn by name on this gameObject when the fade finishes.
        leanTweenParams.onComplete = "OnCompleteFadingIn";

        LeanTween.value(gameObject, UpdateFade, 0f, 1f, fadeTime, leanTweenParams.ToHash());
    }

    private void OnCompleteFadingIn()
    {
        StartCoroutine(loader.LoadingEmpty());
    }
	
	
    public void FadeOut()
    {
        LeanTweenParams leanTweenParams = new LeanTweenParams();
        leanTweenParams.easeType = fadeInOutEaseType;
        leanTweenParams.onCompleteTarget = gameObject;
        leanTweenParams.onComplete = "OnCompleteFadingOut";

        LeanTween.value(gameObject, UpdateFade, 1f, 0f, fadeTime, leanTweenParams.ToHash());
    }

    void OnCompleteFadingOut()
    {
        // Reads the scene type stored by AsianKitchenLoader.LoadScene before this load began.
        SceneStepManager.GoToScene(AsianKitchenLoader.nextSceneType);
        loader.ResumeAnimation();
    }
}
