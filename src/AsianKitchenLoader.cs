/*
 * Subscribes to four static CustomLoader events in Start and removes them in OnDestroy, so the
 * handlers last as long as this object, which DontDestroyOnLoad keeps across scene changes.
 * LoadScene stores the requested type in a static field before asking CustomLoader to load. The
 * progress display reads that field once the loader's in-animation completes. Progress values and
 * the completion signal are then forwarded to the serialized CustomLoaderProgress as the loader
 * raises them.
 */
using UnityEngine;

/// <summary>
/// Persistent object that turns a scene type into a scene name, passes loader events to the
/// progress display and starts the music of each loaded level.
/// </summary>
public class AsianKitchenLoader : MonoBehaviour
{
    [SerializeField]
    private CustomLoaderProgress progressBar;
    public static SceneType nextSceneType;

    void Start()
    {
        CustomLoader.OnLoadSequenceComplete += OnLoadSequenceComplete;
        CustomLoader.OnLoadAnimationOutComplete += OnLoadAnimationOutComplete;
        CustomLoader.OnLoadAnimationInComplete += OnLoadAnimationInComplete;
        CustomLoader.OnLoadingInProgress += HandleOnLoadingInProgress;
        DontDestroyOnLoad(gameObject);
    }

    private void OnDestroy()
    {
        CustomLoader.OnLoadSequenceComplete -= OnLoadSequenceComplete;
        CustomLoader.OnLoadAnimationInComplete -= OnLoadAnimationInComplete;
        CustomLoader.OnLoadAnimationOutComplete -= OnLoadAnimationOutComplete;
        CustomLoader.OnLoadingInProgress -= HandleOnLoadingInProgress;
    }
	
	public static void LoadScene(SceneType sceneType)
	{		
		// Must be set before CustomLoader.LoadScene, because OnLoadAnimationInComplete and
		// LoaderAnimation's move-out step both read it later.
		nextSceneType = sceneType;
		
		// The scene name comes from the enum name. For example, SoupScene becomes soupscene and
		// then souplevel. Replace changes every occurrence of "scene" in the name.
		string scene = sceneType.ToString().ToLower();
        scene = scene.Replace("scene", "level");
		CustomLoader.LoadScene(scene);
	}

    void OnLoadSequenceComplete(CustomLoader loader)
    {
        // Application.loadedLevelName is the scene that has just finished loading, so the music
        // matches the new level.
        AsianKitchenMusicManager.StartMusicFor(Application.loadedLevelName);
        progressBar.LoadingCompleted();
    }

    void OnLoadAnimationInComplete(CustomLoader loader)
    {
        progressBar.Initialize(nextSceneType);
    }

    void OnLoadAnimationOutComplete(CustomLoader loader)
    {
    }

    void HandleOnLoadingInProgress(float progress)
    {
        progressBar.UpdateProgressBar(progress);
    }
}
