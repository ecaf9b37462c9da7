// Working replacement of the scene-loader plug-in's CustomLoader: the Loader whose sequence the game's own loader animation drives through static events (it calls LoadingEmpty and ResumeAnimation).
using System;
using UnityEngine;

public class CustomLoader : Loader
{
    public static event Action<CustomLoader> OnStartLoadSequence;
    public static event Action<CustomLoader> OnLoadAnimationInComplete;
    public static event Action<float> OnLoadingInProgress;
    public static event Action<CustomLoader> OnLoadSequenceComplete;
    public static event Action<CustomLoader> OnLoadAnimationOutComplete;

    /// <summary>True when nobody listens for the animation in: the loader then runs the whole sequence itself.</summary>
    private bool selfDriven;

    public static new void LoadScene(string name) { Get<CustomLoader>().Enqueue(name); }

    /// <summary>True when no load runs and none is waiting.</summary>
    public static bool IsAllLoadingDone() { return !(instance is CustomLoader) || ((CustomLoader)instance).AllDone; }

    protected override void StartSequence()
    {
        if (OnStartLoadSequence != null) OnStartLoadSequence(this);
    }

    protected override void AnimationInComplete()
    {
        selfDriven = OnLoadAnimationInComplete == null;
        if (selfDriven) base.AnimationInComplete();
        else OnLoadAnimationInComplete(this);
    }

    protected override void Progress(float progress)
    {
        if (OnLoadingInProgress != null) OnLoadingInProgress(progress);
    }

    protected override void SequenceComplete()
    {
        if (OnLoadSequenceComplete != null) OnLoadSequenceComplete(this);
        if (selfDriven) ResumeAnimation();
    }

    protected override void AnimationOutComplete()
    {
        if (OnLoadAnimationOutComplete != null) OnLoadAnimationOutComplete(this);
    }
}
