/*
 * Turns the Android back key, which Unity reports as Escape, into navigation that depends on the
 * current scene. A public static flag decides whether key presses count. Awake subscribes the
 * handler and two loader callbacks, and a static guard makes sure this happens only once. Starting
 * a load clears the flag, and finishing the out-animation sets it again once every load is done.
 * Each accepted key release raises the static event, whose handler clears the flag before acting,
 * so further presses are ignored until something turns it back on.
 */
using UnityEngine;

public class AndroidBackButton : MonoBehaviour 
{
    /// <summary>
    /// Read by Update on every frame. Intro also sets it to true when its scene starts.
    /// </summary>
    public static bool backButtonIsEnabled = false;

    public delegate void BackButtonHandler();
    public static event BackButtonHandler OnBackButtonTouch;

    /// <summary>
    /// This is static, so the subscriptions happen once no matter how many instances wake.
    /// RemoveEvents resets it so a later Awake can subscribe again.
    /// </summary>
    private static bool initialized = false;

	private void Awake () 
    {
        InitializeAndroidBackButton();
    }

    private void InitializeAndroidBackButton()
    {
        if (!initialized)
        {
            OnBackButtonTouch += OnAndroidBackButtonTouch;

            CustomLoader.OnLoadAnimationOutComplete += OnLoadAnimationOutComplete;    
            CustomLoader.OnStartLoadSequence += OnStartLoadSequence;
            
            initialized = true;
        }
    }

    private void OnStartLoadSequence(CustomLoader loader)
    {
        backButtonIsEnabled = false;
    }

    private void OnLoadAnimationOutComplete(CustomLoader laoder)
    {
        // An out-animation can finish while another load is still pending. In that case the key
        // stays disabled.
        if (CustomLoader.IsAllLoadingDone())
        {
            backButtonIsEnabled = true;
        }
    }

    private void OnAndroidBackButtonTouch()
    {
        // Cleared first so that a second release during the resulting transition does nothing.
        backButtonIsEnabled = false;

        SceneType sceneType = SceneStepManager.GetCurrentSceneType();

        if (sceneType == SceneType.Start)
        {
            // While the overlay covers the start screen, the press is swallowed and the flag is
            // restored instead of quitting.
            if (CsMainScreenOverlay.IsScreenCovering())
            {
                backButtonIsEnabled = true;
            }
            else
            {
                Application.Quit();
                RemoveEvents();
            }
        }
        else if (sceneType == SceneType.EatingScene || sceneType == SceneType.EatingTableScene)
        {
            // From either eating scene, back swaps the animal and returns to the start scene.
            AnimalManager.SwitchAnimal();
            SceneStepManager.GoToScene(SceneType.Start);
        }
        else
        {
            string name = Application.loadedLevelName;
            // These two pages are matched by loaded level name. There the press does nothing and
            // the flag stays false.
            if (name != "CsParentsPage" && 
                name != "CsPromoPage")
            {
                SceneStepManager.GoToScene(SceneType.EatingScene);   
            }
        }
    }

	void Update () 
    {
        // GetKeyUp is true only in the frame the key is released, so holding the key fires once.
        if (Input.GetKeyUp(KeyCode.Escape) && backButtonIsEnabled)
        {
            OnButtonPressed();
        }
	}

    private void OnDestroy()
    {
        // Skips unsubscribing when the static guard shows nothing is registered.
        if (initialized)
        {
            RemoveEvents();
        }
    }

    private void OnButtonPressed()
    {
        Debug.Log("BACK BUTTON PRESSED");
        if (OnBackButtonTouch != null)
        {
            OnBackButtonTouch();
        }
    }

    private void RemoveEvents()
    {
        OnBackButtonTouch -= OnAndroidBackButtonTouch;

        CustomLoader.OnLoadAnimationOutComplete -= OnLoadAnimationOutComplete;
        CustomLoader.OnStartLoadSequence -= OnStartLoadSequence;

        initialized = false;
    }
}
