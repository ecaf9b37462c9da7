/*
 * Runs the title scene. InitializeScene fixes the frame rate at 60, applies saved sound and music
 * volumes, starts the intro music, registers immersive mode, and hands a once-created
 * cross-promotion connector to the main screen overlay. StartScene plays a first-launch sequence
 * only once per app run because firstTime is static: a moving background, a logo fade after 1 s,
 * and the overlay and start buttons after 4.5 s. Later visits show the overlay and buttons at
 * once. Both start buttons share one handler that animates the overlay out. Update enables or
 * disables the buttons' and the panda's input on every frame, depending on whether the overlay
 * covers the screen.
 */
using UnityEngine;

public class Intro : AsianKitchenScene 
{
    /// <summary>
    /// Polled through CheckDone by ObbeTorStarter. It becomes true 0.1 s after StartScene.
    /// </summary>
    private bool done = false;        

    /// <summary>
    /// Static, so it survives reloading this scene and the intro sequence plays once per process.
    /// </summary>
    private static bool firstTime = true;
    
    private static bool testMode = false;
    private static AsianKitchenCrossPromotionConnector connector;
    
    [SerializeField]
    private UnityInputDetectorBehaviour startButton;
    [SerializeField]
    private UnityInputDetectorBehaviour fireCrackersStartButton;
    [SerializeField]
    private PandaControllerInIntro pandaController;
    [SerializeField]
    private MovingBackground movingBackground;
    [SerializeField]
    private FadeOut[] logo;

    public override void InitializeScene()
    {
        Application.targetFrameRate = 60;

        ApplySoundSettings();

        this.InitializeImmersiveMode();

        // The connector is static, so it and its test-mode subscription are created only once.
        // Returning to the title scene does not add more handlers.
        if (connector == null)
        {
            connector = new AsianKitchenCrossPromotionConnector();
            connector.OnEnableTestMode += this.OnEnableTestMode;
        }
        CsMainScreenOverlay.Initialize(connector);      

        pandaController.InitializeInIntroScene();
    }
    
    public override void StartScene()
    {
        if (firstTime) 
        {        
            movingBackground.Animate();
            movingBackground.gameObject.SetActive(true);
            Invoke("BackgroundFadedOut", 4.5f);       
            this.Invoke("FadeOutLogo", 1f);
            firstTime = false;
        } 
        else 
        {
            pandaController.EnableSayingHello();
            movingBackground.gameObject.SetActive(false);
            CsMainScreenOverlay.ImmediatelyShowOverlay();
            this.EnableStartButton(true);

            this.DisableLogo();
        }
        // Subscribed on every StartScene and removed only when a touch arrives while the overlay
        // is not covering.
        startButton.OnTouch += OnStartButtonTouched;       
        fireCrackersStartButton.OnTouch += OnStartButtonTouched;
        AndroidBackButton.backButtonIsEnabled = true;

        if (ObbeTorStarter.IsPresent())
        {
            // The poll delegate reads done, which Done sets 0.1 s later.
            ObbeTorStarter.animateOutStartPoll = CheckDone;
            ObbeTorStarter.OnAnimationOutComplete += OnAnimationOutComplete;

            this.Invoke("Done", 0.1f);
        }
        else
        {
            // With no starter present, the completion callback is called directly. It does
            // nothing.
            OnAnimationOutComplete();
        }
    }

    private bool CheckDone()
    {
        return done;
    }

    private void OnAnimationOutComplete()
    {
    }

    private void Done()
    {
        done = true;
    }

    private void InitializeImmersiveMode()
    {
        if (!ImmersiveMode.ContainsCurrentActivity())
        {
            ImmersiveMode.AddCurrentActivity();
        }
    }

    private void FadeOutLogo()
    {
        foreach (var item in this.logo)
        {
            item.Fade();
        }
    }

    private void DisableLogo()
    {
        foreach (var item in this.logo)
        {
            item.gameObject.SetActive(false);
        }
    }

    private void OnStartButtonTouched(UnityInputDetectorTouch touch)
    {
        // Touches are ignored while the overlay covers. Both buttons unsubscribe at once so the
        // overlay animates out only once.
        if (!CsMainScreenOverlay.IsScreenCovering())
        {
            CsMainScreenOverlay.AnimateOutOverlay();
            startButton.OnTouch -= OnStartButtonTouched;
            fireCrackersStartButton.OnTouch -= OnStartButtonTouched;
        }
    }
    
    private void BackgroundFadedOut()
    {
        CsMainScreenOverlay.AnimateInOverlay();
        EnableStartButton(true);
        pandaController.EnableSayingHello();
    }    

    private void OnGUI()
    {
        if (testMode)
        {
            // A 150 × 100 button at x 0, y 300 in GUI coordinates, drawn only after the connector
            // enables test mode. Pressing it wipes every PlayerPref and quits.
            if (GUI.Button(new Rect(0, 300, 150, 100), "Delete PlayerPrefs"))
            {
                PlayerPrefs.DeleteAll();
                Application.Quit();
            }
        }
    }

    private void OnEnableTestMode()
    {
        testMode = true;
    }

    private void OnSampleBackButtonTouched(CsSampleBackButton sampleBackButton)
    {
        if (!CsMainScreenOverlay.IsScreenCovering())
        {
            Application.Quit();
        }
    }

    private void ApplySoundSettings()
    {
        SavingManager saving = SavingManager.GetManager();
        bool soundEnabled = saving.soundEnabled;
        bool musicEnabled = saving.musicEnabled;

        // Each saved boolean maps to either full or zero volume.
        AudioVolumeControl.SetSoundVolume(soundEnabled ? 1 : 0);
        AudioVolumeControl.SetMusicVolume(musicEnabled ? 1 : 0);

        AsianKitchenMusicManager.SetClipNameSupplier(AsianKitchenMusic.SupplyMusicForScene);
        AsianKitchenMusicManager.StartMusicFor("introlevel");
    }

    public void LoadNewScene()
    {
        SceneStepManager.GoToScene(SceneType.EatingScene);
        // Removes itself from the event, so each subscription loads the eating scene once.
        CameraMoveIn.OnCameraMovedIn -= LoadNewScene;
    }

    public PandaControllerInIntro GetPandaController()
    {
        return this.pandaController;
    }

    public void EnableStartButton(bool enable)
    {
        // Toggles the colliders. Update separately toggles the input behaviours every frame.
        this.startButton.collider.enabled = enable;
        this.fireCrackersStartButton.collider.enabled = enable;
    }

    public bool FistTime()
    {
        return firstTime;
    }

    private void Update()
    {
        // Runs every frame, so any enable or disable made elsewhere on these behaviours is
        // overwritten on the next frame.
        if (CsMainScreenOverlay.IsScreenCovering())
        {
            this.DisableInteractiveObjects();
        }
        else
        {
            this.EnableInteractiveObjects();
        }
    }

    private void EnableInteractiveObjects()
    {
        this.startButton.enabled = true;
        this.fireCrackersStartButton.enabled = true;
        Panda.GetInstance().GetComponent<UnityInputDetectorBehaviour>().enabled = true;
    }

    private void DisableInteractiveObjects()
    {
        this.startButton.enabled = false;
        this.fireCrackersStartButton.enabled = false;
        Panda.GetInstance().GetComponent<UnityInputDetectorBehaviour>().enabled = false;
    }
}
