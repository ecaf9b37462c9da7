/*
 * Chooses which LoaderAnimation panel to drive during a load and forwards move-in, progress and
 * completion calls to it. The chosen slot is kept in a static index, so it is shared by every
 * instance. The three kitchen scene types select slots 1 to 3. Any other type reuses the previous
 * kitchen slot once, then falls back to slot 0.
 */
using UnityEngine;

public class CustomLoaderProgress : MonoBehaviour
{
    [SerializeField]
    private CustomLoader loader;
    [SerializeField]
    private LoaderAnimation[] loaderAnimations;
    private static int index;
    private static bool previousSceneWasKitchen = false;

    public void Initialize(SceneType sceneType)
    {

        switch (sceneType)
        {
            case SceneType.SoupScene:
                index = 1;
                previousSceneWasKitchen = true;
                break;

            case SceneType.SushiScene:
                index = 2;
                previousSceneWasKitchen = true;
                break;

            case SceneType.WokScene:
                index = 3;
                previousSceneWasKitchen = true;
                break;

            default:
                // Example: loading WokScene sets index 3. The next non-kitchen load keeps index 3
                // and clears the flag, and a further non-kitchen load sets index 0.
                if (previousSceneWasKitchen)
                {
                    previousSceneWasKitchen = false;
                }
                else
                {
                    index = 0;
                }
                break;
        }
        // Index can reach 3, so loaderAnimations must hold at least four entries.
        loaderAnimations[index].MoveIn();
    }

    public void UpdateProgressBar(float progress)
    {
        loaderAnimations[index].GoToSecond(progress);
    }

    public void LoadingCompleted()
    {
        loaderAnimations[index].LevelLoaded();
    }
}
