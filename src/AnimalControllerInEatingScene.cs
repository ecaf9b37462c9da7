/*
 * Runs one guest animal through the eating scene. The guest walks to the door and knocks, comes to
 * its chair and sits, then shows a thinking bubble with a food category. The picked category goes
 * to the table scene, after which the guest stands up, leaves and is replaced by the next animal.
 * Walks follow paths named by strings, and OnAnimalWalkFinish dispatches on that name to the next
 * step, while timed steps use Invoke with method-name strings, so renaming those methods or paths
 * stops the sequence. The animal is AnimalManager's single static instance, and touch events drive
 * delayed eye-following once InitializeAtTable has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimalControllerInEatingScene : MonoBehaviour {

    /// <summary>
    /// Seat transforms indexed by GetChairPositionIndex: 0 for the cat, 1 for the dog, 2 for every
    /// other type, so three entries cover all types.
    /// </summary>
    public Transform[] chair;
    public Transform outsideDoorPosition;
    public ThinkingBubble thinkingBubble;
    public Collider eyeFollowPanel;

    RestaurantAnimal animal;
    /// <summary>
    /// Seconds a touch must be held before Update starts eye-following; a tap released sooner never
    /// triggers it.
    /// </summary>
    float timeToStartLookAt = 0.3f;
    bool canFollowFinger = true;
    AnimalType animalType;
    float startTouchTime;
    /// <summary>
    /// Set only by InitializeAtTable, and nothing here clears it, so it stays true for later guests
    /// set up again through OnAnimalLeave.
    /// </summary>
    bool initialized;
    bool touched;

    /// <summary>
    /// Called again from OnAnimalLeave for each new guest: the static touch events are left first,
    /// so they hold one handler each, which OnDestroy undoes.
    /// </summary>
    public void Initialize()
    {
        animal = AnimalManager.GetAnimal();
        animal.OnAnimalWalkFinish += OnAnimalWalkFinish;
        animal.TryLookAtSomething += TryLookAtSomething;
        UnityInputDetectorBehaviour.OnTouchAnywhere -= OnTouchAnywhere;
        UnityInputDetectorBehaviour.OnTouchReleaseAnywhere -= OnTouchReleaseAnywhere;
        UnityInputDetectorBehaviour.OnTouchAnywhere += OnTouchAnywhere;
        UnityInputDetectorBehaviour.OnTouchReleaseAnywhere += OnTouchReleaseAnywhere;
        // The collider stays off while the animal walks; DecideWhatToEat turns it on while the
        // bubble is shown, and ChooseCategory turns it off again.
        animal.collider.enabled = false;
        // Read after GetAnimal so it reports the new animal's type, because AnimalManager returns
        // None while no animal exists.
        animalType = AnimalManager.GetAnimalType();
    }

    public void InitializeAtTable()
    {
        animal.InitializeHeadController(Camera.main, eyeFollowPanel);
        initialized = true;
    }

    public void InitializeOnBackButtonFromKitchen()
    {
    }

    void OnDestroy()
    {
        animal.OnAnimalWalkFinish -= OnAnimalWalkFinish;
        animal.TryLookAtSomething -= TryLookAtSomething;
        UnityInputDetectorBehaviour.OnTouchAnywhere -= OnTouchAnywhere;
        UnityInputDetectorBehaviour.OnTouchReleaseAnywhere -= OnTouchReleaseAnywhere;
    }

    void Update()
    {
        if (initialized && touched && canFollowFinger)
        {
            // Example: a touch at 5.00 s gives 0.31 at 5.31 s, which exceeds 0.3, so
            // StartEyeFollowFinger runs, and it runs again every frame while the touch is held.
            float time = Time.time - startTouchTime;

            if (time > timeToStartLookAt)
            {
                animal.StartEyeFollowFinger();
            }
        }
    }

    void OnTouchAnywhere(UnityInputDetectorTouch touch)
    {
        startTouchTime = Time.time;
        touched = true;
    }

    void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch)
    {
        // Runs on every release, even if following never started or canFollowFinger is false.
        animal.StopEyeFollowFinger();
        touched = false;
    }

    public void AnimalWaitOutsideDoor()
    {
        // Snaps to the door marker so the path starts from a known place; the end of this path
        // leads to KnockDoor through OnAnimalWalkFinish.
        animal.transform.position = outsideDoorPosition.position;
        animal.transform.rotation = outsideDoorPosition.rotation;
        animal.WalkThroughtItweenPath("animalgotodoor");
    }

    void KnockDoor()
    {
        EatingSceneObjectHelper eatingSceneHelper = EatingSceneObjectHelper.GetInstance();
        eatingSceneHelper.mainDoorSlightlyOpen.OpenDoor(false);
        eatingSceneHelper.mainDoor.EnableCollider();
        animal.PlayAnimalAnimation("Standidle", true);
        animal.StopAllSound();
    }

    public void WalkToChair()
    {
        // The head keeps facing the panda during the "animalcome" walk, whose end triggers
        // sitting.
        animal.StartLookAtTarget(Panda.GetInstance().transform);

        animal.WalkThroughtItweenPath("animalcome");
    }

    void OnAnimalWalkFinish(string pathName)
    {
        // Names must match those passed to WalkThroughtItweenPath; an unmatched name falls
        // through, so no next step starts.
        switch (pathName)
        {
            case "animalcome":
                SitOnChair();
                PandaGoesToServePosition();
                break;
            case "animalleave":
                OnAnimalLeave();
                break;
            case "animalgotodoor":
                KnockDoor();
                break;
        }
    }

    int GetChairPositionIndex()
    {
        // The default of 2 covers every type other than Cat and Dog, including None.
        int chairIndex = 2;

        if (animalType == AnimalType.Cat)
        {
            chairIndex = 0;
        }
        else if (animalType == AnimalType.Dog)
        {
            chairIndex = 1;
        }

        return chairIndex;
    }

    public void SetAnimalOnChair()
    {
        int chairIndex = GetChairPositionIndex();
        animal.transform.position = chair[chairIndex].position;
        animal.transform.rotation = chair[chairIndex].rotation;
    }

    void SitOnChair()
    {
        int chairIndex = GetChairPositionIndex();

        // The turn and the move both take exactly the Sit clip's length, so the animal reaches the
        // seat pose as the clip ends, the same moment the Invoke below fires.
        float animationTime = animal.GetAnimationTime("Sit");
        animal.RotateTo(chair[chairIndex].eulerAngles, animationTime);
        animal.MoveTo(chair[chairIndex].position, animationTime);

        animal.PlayAnimalAnimation("Sit", true);
        animal.StopAllSound();
        // Invoke finds the method by this name string, so renaming OnSitOnChairFinish needs the
        // string changed too.
        Invoke("OnSitOnChairFinish", animal.GetAnimationTime("Sit"));
    }

    void PandaGoesToServePosition()
    {
        EatingSceneObjectHelper.GetInstance().pandaController.PandaGoToServePosition();
    }

    void OnSitOnChairFinish()
    {
        SitOnChairAndDecideWhatToEat();
    }

    public void SitOnChairAndDecideWhatToEat()
    {
        animal.PlayAnimalAnimation("Default while sitting", true);
        DecideWhatToEat();
    }

    /// <summary>
    /// Picks uniformly from every category except None, Steamer (no steamer kitchen exists) and the
    /// current kitchen's; if only one real category exists the list is empty and Range(0, 0)
    /// returns 0, which is out of range.
    /// </summary>
    public void DecideWhatToEat()
    {
        // Makes the animal touchable only while a choice is pending.
        animal.collider.enabled = true;
        List<CategoryType> categoryList = new List<CategoryType>((CategoryType[])System.Enum.GetValues(typeof(CategoryType)));
        categoryList.Remove(CategoryType.None);
        categoryList.Remove(CategoryType.Steamer);
        categoryList.Remove(AsianKitchenManager.GetCategoryType());
        CategoryType chooseCategory = categoryList[UnityEngine.Random.Range(0, categoryList.Count)];

        ShowThinkingBubble(chooseCategory);
    }

    void ShowThinkingBubble(CategoryType category)
    {
        thinkingBubble.ShowBubble(category);
    }

    public void ChooseCategory(CategoryType category)
    {
        thinkingBubble.HideBubble();
        animal.collider.enabled = false;
        EatingTableScene targetScene = SceneStepManager.GetSceneByType(SceneType.EatingTableScene) as EatingTableScene;
        targetScene.ChooseCategory(category);
    }

    public void StandUp()
    {
        animal.PlayAnimalAnimation("Stand up", true);
        // SayBye plays 0.5 s into the stand-up; the turn to the chair rotation plus 90 degrees
        // about Y and the move to leavePosition both last the clip length, after which AnimalLeave
        // opens the main door and walks "animalleave".
        Invoke("SayBye", 0.5f);
        float animationTime = animal.GetAnimationTime("Stand up");
        animal.RotateTo(chair[GetChairPositionIndex()].transform.eulerAngles + new Vector3(0, 90, 0), animationTime);
        animal.MoveTo(EatingSceneObjectHelper.GetInstance().leavePosition.position, animationTime);
        Invoke("AnimalLeave", animationTime);
    }

    void SayBye()
    {
        animal.PlaySound("Interaction", true);
    }

    void AnimalLeave()
    {
        EatingSceneObjectHelper.GetInstance().mainDoor.OpenDoor(true);
        animal.WalkThroughtItweenPath("animalleave");
    }

    void OnAnimalLeave()
    {
        // DestroyAnimal nulls the manager's instance, and SwitchAnimal picks a type other than the
        // last one, so the GetAnimal inside Initialize builds a different animal.
        animal = null;
        AnimalManager.DestroyAnimal();
        AnimalManager.SwitchAnimal();

        // Subscribes to the new animal's events and resubscribes the touch events before
        // EatingScene starts the next arrival.
        Initialize();
        EatingScene eatingScene = SceneStepManager.GetSceneByType(SceneType.EatingScene) as EatingScene;
        eatingScene.AnimalCome();
    }

    public void Interact()
    {
        animal.PlayAnimalAnimation("Interaction", false);
        float animationTime = animal.GetAnimationTime("Interaction");
        // After the Interaction clip's length, the Walk clip takes over through the named Invoke.
        Invoke("PlayWalkAnimation", animationTime);
    }

    void PlayWalkAnimation()
    {
        animal.PlayAnimalAnimation("Walk", true);
    }

    void TryLookAtSomething()
    {
    }

    void LookAtBird()
    {
        Invoke("StopLookAtBird", 2.0f);
    }

    void StopLookAtBird()
    {

    }

    /// <summary>
    /// While false, Update never starts eye-following, though releases still stop it.
    /// </summary>
    public void SetCanFollowFinger(bool enable)
    {
        canFollowFinger = enable;
    }
}
