// Working replacement of the scene-loader plug-in's Loader: loads a level through an empty level over frames (animation in, load, additional scenes, animation out), one load at a time, the next queued.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Loader : MonoBehaviour
{
    public static event Action<Loader> OnLoadAdditionalScenes;

    /// <summary>The level shown between the old and the new one, so the old one is freed first.</summary>
    private const string emptyScene = "empty";
    /// <summary>Length in seconds of the loader's own in and out animations.</summary>
    private const float animationTime = 0.25f;

    protected static Loader instance;
    private readonly Queue<string> queue = new Queue<string>();
    private string loadingScene;
    private bool loading;

    protected virtual void Awake()
    {
        if (instance != null && instance != this) { Destroy(gameObject); return; }
        instance = this;
        DontDestroyOnLoad(transform.root.gameObject);
    }

    protected static T Get<T>() where T : Loader
    {
        T loader = instance as T;
        if (loader == null)
        {
            loader = new GameObject(typeof(T).Name).AddComponent<T>();
            instance = loader;
        }
        return loader;
    }

    public static void LoadScene(string name) { Get<Loader>().Enqueue(name); }

    public static bool IsLoading() { return instance != null && instance.loading; }

    /// <summary>The level being loaded, or the last one loaded.</summary>
    public static string GetLoadingScene() { return instance != null ? instance.loadingScene : null; }

    protected bool AllDone { get { return !loading && queue.Count == 0; } }

    protected void Enqueue(string name)
    {
        if (loading) { queue.Enqueue(name); return; }
        loading = true;
        loadingScene = name;
        StartSequence();
        StartCoroutine(AnimateIn());
    }

    private IEnumerator AnimateIn()
    {
        yield return new WaitForSeconds(animationTime);
        AnimationInComplete();
    }

    /// <summary>Loads the empty level and then the target, reporting the progress; ends the sequence or waits for ResumeAnimation.</summary>
    public IEnumerator LoadingEmpty()
    {
        Application.LoadLevel(emptyScene);
        while (Application.loadedLevelName != emptyScene) yield return null;
        AsyncOperation operation = Application.LoadLevelAsync(loadingScene);
        while (!operation.isDone)
        {
            Progress(operation.progress);
            yield return null;
        }
        Progress(1f);
        if (OnLoadAdditionalScenes != null) OnLoadAdditionalScenes(this);
        SequenceComplete();
    }

    /// <summary>Plays the animation out and ends the load, then starts the next queued one.</summary>
    public void ResumeAnimation()
    {
        StartCoroutine(AnimateOut());
    }

    private IEnumerator AnimateOut()
    {
        yield return new WaitForSeconds(animationTime);
        loading = false;
        AnimationOutComplete();
        if (!loading && queue.Count > 0) Enqueue(queue.Dequeue());
    }

    protected virtual void StartSequence() { }
    protected virtual void AnimationInComplete() { StartCoroutine(LoadingEmpty()); }
    protected virtual void Progress(float progress) { }
    protected virtual void SequenceComplete() { ResumeAnimation(); }
    protected virtual void AnimationOutComplete() { }
}
