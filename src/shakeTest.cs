/*
 * Turns device shakes and touches into wok actions. While the wok scene runs and shake mode is on,
 * Update compares each accelerometer reading with a slow running average; a jump of 0.3 or more on
 * any axis tints this renderer green and pushes every wok piece. A touch plays the wok animation
 * and sound and, with the wok on, a rate-limited smoke burst.
 */
using UnityEngine;
using System.Collections.Generic;
public class shakeTest : MonoBehaviour
{
    private float LowPassKernelWidthInSeconds = 1.0f;
    private float LowPassFilterFactor;
    private float AccelerometerUpadateInterval = 1.0f / 60.0f;
    public float shakeSpeed;


    private Vector3 lowPassValue = Vector3.zero;
    private Vector3 IphoneAcc;
    private Vector3 IphoneDeltaAcc;
    public bool JumpOnTouchAnyWhere;
    public bool JumpWhenShakeDevice;
    private Gyroscope gyro;
    private AudioSource handleWokSound;

    public float smokeSimulateDuration; // minimum time between two smoke bursts
    private float startTime;

    public WokFinalUtensil wokFinalScene;
    public SwitchInWokFinalScene switchInWokFinalScene;
    public wok wok;

    void Start()
    {
        handleWokSound = GetComponentInChildren<AudioSource>();

        // (1/60)/1 ≈ 0.0167, so each reading moves the average about 1.7% of the way toward it.
        LowPassFilterFactor = AccelerometerUpadateInterval / LowPassKernelWidthInSeconds;
        // The filter starts from the present reading, so gravity on a still device is no shake.
        lowPassValue = iPhoneInput.acceleration;
        GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
    }


    void Update()
    {
        if (JumpWhenShakeDevice && wokFinalScene.GetIfWokFinalSeceneStart())
        {
            IphoneAcc = iPhoneInput.acceleration;
            // Reading minus average leaves only the fast change. From a still average of 0, a jump
            // to x = 0.5 gives 0.5 − 0.0083 ≈ 0.49, which counts as a shake.
            IphoneDeltaAcc = IphoneAcc - LowPassFilter(IphoneAcc);
            if ((Mathf.Abs(IphoneDeltaAcc.x) >= 0.3f) || (Mathf.Abs(IphoneDeltaAcc.y) >= 0.3f) || (Mathf.Abs(IphoneDeltaAcc.z) >= 0.3f))
            {
                renderer.material.color = Color.green;
                // This runs every frame the shake lasts, so the pieces are pushed repeatedly.
                SimulateCook();
            }
            else
            {
                renderer.material.color = Color.white;
            }
        }

    }


    void FixedUpdate()
    {
    }

    Vector3 LowPassFilter(Vector3 newSample)
    {
        lowPassValue = Vector3.Lerp(lowPassValue, newSample, LowPassFilterFactor);
        return lowPassValue;
    }

    public void EnableSimulateCook()
    {
        List<IngredientBase> ingredients = wokFinalScene.GetIngredientInUse();
        foreach (IngredientBase ingredient in ingredients)
        {
            PiecesInWokControl[] pieceControllers = ingredient.GetComponentsInChildren<PiecesInWokControl>();
            foreach (PiecesInWokControl pieceController in pieceControllers)
            {
                pieceController.GetComponent<PiecesInWokControl>().EnableSimulate();
            }
        }
    }

    public void SimulateCook()
    {
        List<IngredientBase> ingredients = wokFinalScene.GetIngredientInUse();
        foreach (IngredientBase ingredient in ingredients)
        {
            PiecesInWokControl[] pieceControllers = ingredient.GetComponentsInChildren<PiecesInWokControl>();
            foreach (PiecesInWokControl pieceController in pieceControllers)
            {
				// Integer Random.Range excludes its upper bound, so the first and third values
				// fall in -75 to -51.
				pieceController.GetComponent<PiecesInWokControl>().SimulateCook(Random.Range(-75,-50), 100, Random.Range(-75,-50));
            }
        }
    }

    void OnTouch(UnityInputDetectorTouch touch)
    {
        wok.animation.Play();
        if (!handleWokSound.isPlaying)
        {
            GetComponentInChildren<AudioSource>().Play();
        }
        // simulate smoke
        if (switchInWokFinalScene.GetIfWokIsOn() && (Time.time - startTime) > smokeSimulateDuration)
        {
            // startTime begins at 0, so the first burst can come once Time.time passes
            // smokeSimulateDuration.
            wokFinalScene.transform.FindChild("wok/BigSmokeBurst").particleSystem.Play();
            startTime = Time.time;
        }
    }
}
