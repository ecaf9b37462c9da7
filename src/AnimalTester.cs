/*
 * Sets up a test scene for the listed animals and the panda. Each one is initialised, turned
 * toward the test camera and given head or eye following over a touch panel. Clip names are read
 * from the "3dmodel" child of the panda and of the first animal, and OnGUI draws a grid of buttons
 * that play those clips. Start also sends the test object up and shrinks it, and moves the panda
 * back and forth without end.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimalTester : MonoBehaviour
{
    public GameObject testObject;
    public List<RestaurantAnimal> animals;
    public Panda drPanda;
    public Camera testCamera;
    public Collider touchPanel;
    public bool showAnimalButton;
    public bool showPandaButton;

    List<string> animations = new List<string>();
    List<string> pandaAnimations = new List<string>();
    float widthUnit;
    float heightUnit;

    void Start()
    {
        ITweenTest();

        QualitySettings.blendWeights = BlendWeights.FourBones;

        foreach (RestaurantAnimal animal in animals)
        {
            animal.Initialize();
            animal.transform.LookAt(testCamera.transform);
            // Tilts 20 degrees about the local X axis after facing the camera.
            animal.transform.Rotate(20, 0, 0);

            animal.GetComponent<HeadLookAtMouse>().Initialization(testCamera, touchPanel);
            animal.GetComponent<HeadLookAtMouse>().StartFollow();
        }

        drPanda.transform.LookAt(testCamera.transform);
        drPanda.transform.Rotate(20, 0, 0);
        drPanda.GetComponent<PandaEyeFollow>().Initialization(testCamera, touchPanel);
        drPanda.GetComponent<PandaEyeFollow>().StartFollow();

        Animation pandaModel = drPanda.transform.FindChild("3dmodel").animation;
        foreach (AnimationState state in pandaModel)
        {
            pandaAnimations.Add(state.clip.name);
        }

        // Integer division comes before adding 30, e.g. a width of 1024 gives 51 + 30 = 81 and a
        // height of 768 gives 38.
        widthUnit = Screen.width / 20 + 30;
        heightUnit = Screen.height / 20;

        // Clip names come only from the first animal, so the list must not be empty, and
        // PlayAnimation sends each chosen name to every animal.
        Animation animalModel = animals[0].transform.Find("3dmodel").animation;
        foreach (AnimationState state in animalModel)
        {
            animations.Add(state.clip.name);
        }

        PandaMoveAround();
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.F))
        {
            foreach (RestaurantAnimal animal in animals)
            {
            }
        }
    }

    void OnGUI()
    {
        if (showAnimalButton)
        {
            ShowAnimalAnimationButtons();
        }

        if (showPandaButton)
        {
            ShowPandaAnimationButtons();
        }
    }

    void ITweenTest()
    {
        // The object rises one unit and scales to half size, both over one second.
        iTween.MoveTo(testObject, testObject.transform.position + new Vector3(0, 1, 0), 1.0f);

        iTween.ScaleTo(testObject, new Vector3(0.5f, 0.5f, 0.5f), 1.0f);
    }

    void ShowAnimalAnimationButtons()
    {
        for (int i = 0; i < animations.Count; ++i)
        {
            // Buttons fill columns of eight: i / 8 picks the column and i % 8 the row, e.g. i = 10
            // sits in column 1, row 2.
            if (GUI.Button(new Rect(10 + (widthUnit + 10) * (i / 8), 10 + (heightUnit + 10) * (i % 8), widthUnit, heightUnit), animations[i]))
            {
                PlayAnimation(animations[i]);
            }
        }
    }

    void ShowPandaAnimationButtons()
    {
        for (int i = 0; i < pandaAnimations.Count; ++i)
        {
            // Same grid as the animal buttons, starting at x = 700.
            if (GUI.Button(new Rect(700 + (widthUnit + 10) * (i / 8), 10 + (heightUnit + 10) * (i % 8), widthUnit, heightUnit), pandaAnimations[i]))
            {
                PlayPandaAnimation(pandaAnimations[i]);
                Debug.Log("PlayPandaAnimation" + pandaAnimations[i]);
            }
        }
    }

    void PlayAnimation(string name)
    {
        foreach (RestaurantAnimal animal in animals)
        {
            animal.PlayAnimalAnimation(name, true);
        }
    }

    void PlayPandaAnimation(string name)
    {
        drPanda.transform.FindChild("3dmodel").animation.CrossFade(name);
    }

    void PandaMoveAround()
    {
        // Moves 3 units along negative X at speed 2 and back, repeating forever.
        iTween.MoveTo(drPanda.gameObject, iTween.Hash("position", drPanda.transform.position + new Vector3(-3f, 0.0f, 0.0f), "speed", 2f, "looptype", "pingPong"));
    }
}
