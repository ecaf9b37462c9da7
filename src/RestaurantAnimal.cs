/*
 * Drives a customer animal: named animation clips with matching sounds, iTween walking and
 * turning, and judging food. SeeDish scores a dish by averaging ingredient likes, and a score of
 * -1 or less means refusal. Dragging a dish or piece starts a hungry loop, and trigger contact or
 * a release over the collider makes the animal eat. Eating runs a chain of Invoke delays: eat,
 * bubble and crunches, then a spicy, sneeze or rated reaction, an optional burp, and finally the
 * dish tray comes out. Update switches to a random idle clip whenever nothing plays. Initialize
 * must run before the other members.
 */
using UnityEngine;

public class RestaurantAnimal : MonoBehaviour 
{
    public GameObject soundcontainer;
    public delegate void AnimalWalkHandler(string pathName);
    public event AnimalWalkHandler OnAnimalWalkFinish;

    public delegate void AnimalHandler();
    public event AnimalHandler OnAnimalRotateFinish;
    public event AnimalHandler TryLookAtSomething;

    public float moveSpeed = 2.0f;
    public Transform head;
    public Transform thinkingBubblePosition;
    public Transform mouthPosition;
    private AudioSource[] audioSources;

    /// <summary>
    /// All three arrays start null. CheckIfAnimalLike and AnimalSeeIngredientReaction loop over
    /// them, so they must be assigned before any dish or ingredient is judged. generalFood is read
    /// only by AnimalSeeIngredientReaction.
    /// </summary>
    protected IngredientType[] favoriteFood = null;
    protected IngredientType[] generalFood = null;
    protected IngredientType[] nastyFood = null;

    private Animation modelAnimation;

    private DishBase dish;
    /// <summary>
    /// The averaged liking score. The trigger and drag handlers treat values of -1 or less as
    /// refusal.
    /// </summary>
    private float dishValue;
    private bool bubbleShown = false;
    /// <summary>
    /// Overwritten by each collider that enters. EatTrigger eats only if the last one to enter was
    /// the dish's collider.
    /// </summary>
    private bool isDishCollider = false;

    public delegate void AnimalEatReactionHandler(string reaction);
    public event AnimalEatReactionHandler OnAnimalEatFinish;

    /// <summary>
    /// Length of the last rating clip, used by PlayEatReaction to delay the burp. The spicy and
    /// sneeze paths do not update it.
    /// </summary>
    private float animationDelay = 0f; 

    private EatingReactionType eatingReaction = EatingReactionType.none;

    private bool canHeadMove = true;

    private HeadLookAtMouse headController;

    private bool canFollowFinger = true;

    private Animal2DEmotionManager emotonManager;

    /// <summary>
    /// Caches the touch handler, animation, audio sources, head controller and emotion manager.
    /// This assumes soundcontainer is assigned and that each component exists.
    /// </summary>
    public void Initialize() 
    {
        this.GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
        this.modelAnimation = this.GetComponentInChildren<Animation>();
        this.audioSources = this.soundcontainer.GetComponentsInChildren<AudioSource>();

        this.headController = this.GetComponent<HeadLookAtMouse>();
        this.emotonManager = this.GetComponentInChildren<Animal2DEmotionManager>();
    }

    private void Update()
    {
        // Whenever no clip plays, a new idle clip is chosen, so one-shot clips fall back to idle.
        // A clip stopped by StopAnimation is also replaced on the next frame.
        if (this.modelAnimation != null && !this.modelAnimation.isPlaying)
        {
            this.ShowIdle();
        }
    }

    public void PlayAnimalAnimation(string name, bool stopSounds = true)
    {
        // Head tracking stays allowed only for these clips. Any other clip, such as a reaction,
        // Pay or Burp, makes CanHeadMove return false.
        if (name == "Default while sitting" || name == "Eat" || name == "Curious" || name == "Standidle" || name == "Sit_random01" || name == "Sit_random02" ||
            name == "Walk" || name == "Hungry_in" || name == "Hungry" || name == "Interaction" || name == "Curious")
        {
            this.canHeadMove = true;
        }
        else
        {
            this.canHeadMove = false;
        }

        if (name == "Eat" || name == "Eat")
        {
            modelAnimation[name].speed = 0.8f;
        }

        // CrossFade blends into the clip. PlaySound then plays the audio source whose clip has the
        // same name, if one exists.
        this.modelAnimation.CrossFade(name);
        PlaySound(name, stopSounds);
    }

    public void WalkThroughtItweenPath(string pathName)
    {
        // The speed is in units per second, so the walk time grows with path length. On arrival
        // iTween calls OnWalkThroughtPathFinish by name and passes the path name back.
        iTween.MoveTo(this.gameObject, iTween.Hash(
            "easetype", iTween.EaseType.linear,
            "path", BetterItweenPath.GetPath(pathName),
            "speed", this.moveSpeed,
            "orienttopath", true,
            "lookahead", 0.1f,
            "oncomplete", "OnWalkThroughtPathFinish",
            "oncompleteparams", pathName
        ));

        this.PlayAnimalAnimation("Walk");
    }

    private void OnWalkThroughtPathFinish(string pathName)
    {
        if (this.OnAnimalWalkFinish != null)
        {
            this.OnAnimalWalkFinish(pathName);
        }
    }

    public void RotateTo(Vector3 diraction, float time)
    {
        // On completion iTween calls OnRotateFinish by name, which raises OnAnimalRotateFinish.
        // MoveTo has no callback.
        iTween.RotateTo(this.gameObject, iTween.Hash(
            "easetype", iTween.EaseType.easeOutCubic,
            "rotation", diraction,
            "time", time,
            "oncomplete", "OnRotateFinish"
        ));
    }

    public void MoveTo(Vector3 position, float time)
    {
        iTween.MoveTo(this.gameObject, iTween.Hash(
            "easetype", iTween.EaseType.easeOutCubic,
            "position", position,
            "time", time
        ));
    }

    private void OnRotateFinish()
    {
        if (this.OnAnimalRotateFinish != null)
        {
            this.OnAnimalRotateFinish();
        }
    }

    public float GetAnimationTime(string animationName)
    {
        return this.modelAnimation[animationName].clip.length;
    }

    public void SeeDish(DishBase dish)
    {
        this.dish = dish;

        this.dishValue = this.CalculateDishValue(dish);
        // Only an exact -1 counts as refusal here. For example, two nasty ingredients with zero
        // condiment value give (-1 - 1 + 0) / 2 = -1. Any other value makes the animal curious and
        // turns its head toward the dish.
        if (this.dishValue == -1)
        {
            this.ShowNegative();
            this.StopLookAtTarget();
        }
        else
        {
            this.StartLookAtTarget(dish.transform);
            this.PlayAnimalAnimation("Curious");
        }
    }

    /// <summary>
    /// The condiment value is added before dividing. One favorite, one nasty and one neutral
    /// ingredient with condiments 1.5 give (1 - 1 + 0 + 1.5) / 3 = 0.5. With no ingredients there
    /// is no division, so the score is the condiment value alone.
    /// </summary>
    private float CalculateDishValue(DishBase dish)
    {
        var ingredients = dish.GetIngredientList();
        float dishValue = 0;
        for (int i = 0; i < ingredients.Count; i++)
        {
            dishValue += this.CheckIfAnimalLike(ingredients[i].ingredientType);
        }

        dishValue += dish.GetDishCondimentsValue();

        if (ingredients.Count != 0)
        {
            dishValue = dishValue / ingredients.Count;
        }
        return dishValue;
    }

    /// <summary>
    /// Favorites are checked first, so a type listed as both favorite and nasty scores +1. Types in
    /// neither list, including general ones, score 0.
    /// </summary>
    public int CheckIfAnimalLike(IngredientType ingredientType)
    {
        foreach (var ingredient in this.favoriteFood)
        {
            if (ingredient == ingredientType)
            {
                return 1;
            }
        }

        foreach (var ingredient in this.nastyFood)
        {
            if (ingredient == ingredientType)
            {
                return -1;
            }
        }
        return 0;
    }

    public void EatDish()
    {
        // Cancels a pending one-second trigger eat and the hungry loop so that neither interrupts
        // eating.
        this.CancelInvoke("EatTrigger");
        this.CancelInvoke("PlayHungryAndShowSaliva");

        this.StopLookAtTarget();

        this.eatingReaction = this.dish.GetAnimalEatingReaction();

        this.PlayAnimalAnimation("Eat");

        this.StopSalivaEmotion();

        // The rest of the chain starts after one Eat clip length.
        this.Invoke("PlayEatAnimation", this.modelAnimation["Eat"].clip.length);
        this.dish.EatenByAnimal();
    }

    /// <summary>
    /// The piece version plays only the eat clip and crunches. It has no reaction chain.
    /// </summary>
    private void EatPiece()
    {
        CancelInvoke("PlayHungryAndShowSaliva");

        PlayAnimalAnimation("Eat");

        ShowCrunches();
    }

    /// <summary>
    /// Like EatDish, but it leaves a pending EatTrigger alone and reports to the dish that all
    /// pieces are eaten.
    /// </summary>
    public void AllPiecesEaten()
    {
        this.StopLookAtTarget();

        this.eatingReaction = this.dish.GetAnimalEatingReaction();

        this.PlayAnimalAnimation("Eat");

        StopSalivaEmotion();

        this.Invoke("PlayEatAnimation", this.modelAnimation["Eat"].clip.length);

        this.dish.AllPiecesEatenByAnimal();
    }

    private void AllPiecesEatenByAnimal()
    {
        this.EatDish();
    }

    private void ShowBubbles()
    {
        // The camera return is scheduled on every call. The bubble appears once until HideBubbles
        // resets bubbleShown.
        Invoke("CameraBackToTable", 1.0f);
        if (!this.bubbleShown)
        {
            var feedback = EatingSceneObjectHelper.GetInstance().feedBackBubble;
            feedback.ShowBubble(dish);

            this.bubbleShown = true;
        }
    }

    private void CameraBackToTable()
    {
        var cam = EatingSceneObjectHelper.GetInstance().dishTrayCamera;
        CameraHelper.MoveCameraGradually(Camera.main, cam, 1.0f);
    }

    private void HideBubbles()
    {
        if (this.bubbleShown)
        {
            var feedback = EatingSceneObjectHelper.GetInstance().feedBackBubble;
            feedback.HideBubble();
            this.bubbleShown = false;
        }
    }

    private void PlayEatAnimation()
    {
        this.ShowBubbles();
        this.PlayAnimalAnimation("Eat");
        this.ShowCrunches();
        // The reaction waits for the Eat clip length plus 1.5 s.
        var animationTime = this.modelAnimation["Eat"].clip.length + 1.5f;

        this.Invoke("EatingReaction", animationTime);
    }

    private void PieceEatAnimation()
    {
        this.PlayAnimalAnimation("Eat");
        this.ShowCrunches();
    }

    private void EatingReaction()
    {
        // eatingReaction was read from the dish when eating began. The hot and sneeze reactions
        // skip the rating and go to the burp after their own clip.
        switch (this.eatingReaction)
        {
            case EatingReactionType.hot:
                this.ShowSpicy();
                this.Invoke("PlayBurpAnimation", this.modelAnimation["Spicy"].clip.length);
                break;
            case EatingReactionType.sneeze:
                this.ShowSneeze();
                this.Invoke("PlayBurpAnimation", modelAnimation["Sneeze"].clip.length);
                break;
            case EatingReactionType.none:
                this.PlayEatReaction();
                break;
        }
    }

    private void PlayEatReaction()
    {
        this.VisualReaction(this.dishValue);
        this.Invoke("PlayBurpAnimation", this.animationDelay);
    }

    private void PlayBurpAnimation()
    {
        // The burp plays only when the roll exceeds 0.7. Either way the chain ends in
        // AnimalEatFinish, immediately or after the Burp clip.
        if (Random.Range(0.0f, 1.0f) > 0.7f)
        {
            this.PlayAnimalAnimation("Burp");
            this.emotonManager.PlayBurpEmotion();

            this.Invoke("AnimalEatFinish", this.modelAnimation["Burp"].clip.length);
        }
        else
        {
            this.AnimalEatFinish();
        }
    }

    /// <summary>
    /// Ends the eating chain by hiding the bubble and bringing the dish tray out.
    /// </summary>
    private void AnimalEatFinish()
    {
        this.HideBubbles();
        EatingSceneObjectHelper.GetInstance().dishTray.ComeOut();
    }

    private void DontWantToEat()
    {
        this.ShowBubbles();
        this.ShowNegative();

        this.StopLookAtTarget();

        // The refusal bubble is hidden 2 s later.
        this.Invoke("AnimalRefuseToEatFinish", 2);

        dish.AnimalRefuseToEat();
    }

    private void AnimalRefuseToEatFinish()
    {
        this.HideBubbles();
    }

    /// <summary>
    /// Each list is checked in turn: favorite, then general, then nasty. A type found in several
    /// lists triggers each matching clip in that order.
    /// </summary>
    public void AnimalSeeIngredientReaction(IngredientBase ingredient)
    {
        foreach (var i in favoriteFood)
        {
            if (i == ingredient.ingredientType)
            {
                this.PlayAnimalAnimation("It is ok");
            }
        }

        foreach (var i in generalFood)
        {
            if (i == ingredient.ingredientType)
            {
                this.PlayAnimalAnimation("It is ok_tiny");
            }
        }

        foreach (var i in nastyFood)
        {
            if (i == ingredient.ingredientType)
            {
                this.PlayAnimalAnimation("It is not ok");
            }
        }
    }

    public void AnimalReactionToSeaweedAndRice()
    {
        PlayAnimalAnimation("It is ok_tiny");
    }

    private void VisualReaction(float dishValue)
    {
        // Ranges: 1 or more is yummy, [0, 1) is happy, (-1, 0) is disgusting, and -1 or less is
        // negative. For example, 0.5 plays Satisfied.
        if (dishValue >= 1)
        {
            this.ShowYummy();
        }
        else if (dishValue >= 0 && dishValue < 1)
        {
            //happy
            this.ShowHappy();
        }
        else if (dishValue > -1 && dishValue < 0)
        {
            //disgusting
            this.ShowDisgusting();
        }
        else if (dishValue <= -1)
        {
            //negative
            this.ShowNegative();
        }
    }

    public void ShowYummy()
    {
        this.OnShowEatingReaction("good");
        PlayAnimalAnimation("Super yummy");

        emotonManager.PlayFlowersEmotion();

        EatingSceneObjectHelper.GetInstance().applauseSound.Play();

        // Stores the clip length so PlayEatReaction delays the burp until this clip ends.
        this.animationDelay = this.modelAnimation["Super yummy"].clip.length;
    }

    protected void ShowHappy()
    {
        this.OnShowEatingReaction("good");
        PlayAnimalAnimation("Satisfied");

        this.animationDelay = this.modelAnimation["Satisfied"].clip.length;
    }

    protected void ShowDisgusting()
    {
        this.OnShowEatingReaction("bad");
        PlayAnimalAnimation("Doesn't taste good");

        this.animationDelay = this.modelAnimation["Doesn't taste good"].clip.length;
    }

    protected void ShowNegative()
    {
        this.OnShowEatingReaction("no");
        
        // If the refusal loop is already playing, it goes straight to the loop. Otherwise the
        // start clip plays and the loop follows after the start clip's length.
        if (!this.modelAnimation.IsPlaying("Refuse to eat_loop"))
        {
            this.PlayAnimalAnimation("Refuse to eat_start");
            this.Invoke("PlayRefuseAnimation", this.modelAnimation["Refuse to eat_start"].clip.length);
        }
        else
        {
            this.PlayRefuseAnimation();
        }
    }

    private void PlayRefuseAnimation()
    {
        this.PlayAnimalAnimation("Refuse to eat_loop");
    }

    private void StopNegaive()
    {
        // Cancels a pending loop start. The end clip plays only if a refusal clip is currently
        // showing.
        this.CancelInvoke("PlayRefuseAnimation");
        if (this.modelAnimation.IsPlaying("Refuse to eat_loop") || this.modelAnimation.IsPlaying("Refuse to eat_start"))
        {
            this.PlayAnimalAnimation("Refuse to eat_end");
        }
    }

    private void ShowSpicy()
    {
        this.OnShowEatingReaction("bad");
        this.PlayAnimalAnimation("Spicy");

        emotonManager.PlayFireEmotion();
    }

    private void ShowSneeze()
    {
        this.OnShowEatingReaction("bad");
        this.PlayAnimalAnimation("Sneeze");
    }

    public void StopAnimation()
    {
        this.modelAnimation.Stop();
    }

    private void OnShowEatingReaction(string reaction)
    {
        // Raised when a reaction begins, not when eating ends, with "good", "bad" or "no".
        if (this.OnAnimalEatFinish != null)
        {
            this.OnAnimalEatFinish(reaction);
        }
    }

    public void Pay()
    {
        this.PlayAnimalAnimation("Pay");

        // The coins appear once the Pay clip has finished.
        Invoke("OnPayAnimationFinish", GetAnimationTime("Pay"));
    }

    private void OnPayAnimationFinish()
    {
        EatingSceneObjectHelper.GetInstance().coins.Appear();
    }

    public void OnDishDragStart()
    {
        // Rescores the current dish, so SeeDish must have set it first. Only a score above -1
        // shows hunger.
        this.dishValue = CalculateDishValue(this.dish);
        if (dishValue > -1)
        {
            this.ShowHungry();
        }

        canFollowFinger = false;
    }

    private void ShowHungry()
    {
        this.PlayAnimalAnimation("Hungry_in");
        
        float animationTime = this.GetAnimationTime("Hungry_in");

        // The hungry loop and saliva start after the intro clip. EatDish, EatPiece and
        // StopHungryAndSaliva each cancel this pending call.
        this.Invoke("PlayHungryAndShowSaliva", animationTime);
    }

    private void PlayHungryAndShowSaliva()
    {
        this.PlayAnimalAnimation("Hungry");

        PlaySalivaEmotion();
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (this.dish == null)
        {
            return;
        }

        var isDirty = this.dish.IsDirty();

        this.isDishCollider = collider == this.dish.collider;

        if (!isDirty)
        {
            if (this.dishValue > -1)
            {
                // At most one eat is pending, fired one second after the dish enters. It is
                // cancelled if the dish collider exits first.
                if (!this.IsInvoking("EatTrigger"))
                {
                    this.Invoke("EatTrigger", 1.0f);
                }
            }
            else
            {
                // A clean dish scored -1 or less is refused on every trigger entry.
                this.DontWantToEat();
            }
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (this.dish == null) { return; }

        if (collider == this.dish.collider)
        {
            this.CancelInvoke("EatTrigger");
        }

        // Runs on any collider's exit, not just the dish's.
        this.StopNegaive();
    }

    private void EatTrigger()
    {
        if (this.dish != null && this.isDishCollider)
        {
            this.EatDish();
        }
    }

    public void OnDishDragEnd()
    {
        if (this.dish == null)
        {
            return;
        }

        if (this.dishValue > -1)
        {
            StopSalivaEmotion();

            // A release over the collider eats at once, skipping the one-second trigger delay.
            var isIntersect = this.collider.bounds.Intersects(this.dish.collider.bounds);

            if (isIntersect)
            {
                this.EatDish();
            }
            else
            {
                this.StopHungryAndSaliva();
            }
        }

        // The dish returns to the table in every case, including right after eating starts.
        dish.GoBackToTable();

        canFollowFinger = true;
    }
    
    public bool OnPieceDragEnd(PieceDragBehavior piece)
    {
        bool ret = false;
        // Returns true only when the animal accepts food and the piece overlaps its collider, and
        // then the piece is eaten.
        if (this.dishValue > -1)
        {
            StopSalivaEmotion();
            
            var isIntersect = this.collider.bounds.Intersects(piece.collider.bounds);
            
            if (isIntersect)
            {
                ret = true;
                EatPiece();
            }
            else
            {
                this.StopHungryAndSaliva();
                ret = false;
            }
        }
        return ret;
    }

    public void StopHungryAndSaliva()
    {
        this.CancelInvoke("PlayHungryAndShowSaliva");
        this.PlayAnimalAnimation("Hungry_out");
        StopSalivaEmotion();
    }

    private void ShowIdle()
    {
        // Outside the eating scenes the value stays 3, so the animal always sits by default and
        // TryLookAtSomething is raised.
        int value = 3;

        if (SceneStepManager.GetCurrentSceneType() == SceneType.EatingScene ||
            SceneStepManager.GetCurrentSceneType() == SceneType.EatingTableScene)
        {
            value = Mathf2.BetterRandomInt(0, 30);
        }

        // Values below 25 sit by default, and values below 5 also raise TryLookAtSomething. Values
        // from 25 to 27 play Sit_random01, and higher values play Sit_random02.
        if (value < 25)
        {
            PlayAnimalAnimation("Default while sitting");

            if (value < 5)
            {
                if (TryLookAtSomething != null)
                {
                    TryLookAtSomething();
                }
            }
        }
        else if (value < 28)
        {
            PlayAnimalAnimation("Sit_random01");
        }
        else
        {
            PlayAnimalAnimation("Sit_random02");
        }
    }

    public bool IsIdle()
    {
        if (modelAnimation.IsPlaying("Default while sitting") ||
            modelAnimation.IsPlaying("Sit_random01") ||
            modelAnimation.IsPlaying("Sit_random02") ||
            modelAnimation.IsPlaying("Standidle"))
        {
            return true;
        }

        return false;
    }

    private void OnTouch(UnityInputDetectorTouch touch)
    {
        if (EatingSceneObjectHelper.GetInstance() != null)
            EatingSceneObjectHelper.GetInstance().animalController.thinkingBubble.OnAnimalTouch();
        
        this.PlaySound("click");
    }

    public bool CanHeadMove()
    {
        return this.canHeadMove;
    }

    public void PlaySound(string name, bool stopAllOtherSounds = true)
    {
        // Plays the first source whose clip name matches, stopping the others first when
        // requested. An unmatched name plays nothing.
        foreach (AudioSource src in this.audioSources)
        {
            if (src.clip != null && src.clip.name == name)
            {
                if (stopAllOtherSounds)
                {
                    this.StopAllSound();
                }

                src.Play();
                return;
            }
        }
    }

    public void StopAllSound()
    {
        foreach (AudioSource src in this.audioSources)
        {
            // A source named clicksound, in any letter case, is never stopped, so the touch click
            // survives other sounds.
            if (src.name.ToLower() != "clicksound")
            {
                src.Stop();
            }
        }
    }

    private void ShowCrunches()
    {
        if (this.dish == null) { return; }
        var ingredients = this.dish.GetIngredientList();

        // Always three crunch materials; with fewer ingredients the last one is repeated, e.g. one
        // ingredient fills all three slots. An empty list leaves them empty.
        var crunches = new Material[3];

        for (int i = 0; i < 3; i++)
        {
            if (ingredients.Count - 1 >= i)
            {
                crunches[i] = ingredients[i].crunchMaterial;
            }
            else if (i > 0)
            {
                crunches[i] = crunches[i - 1];
            }
        }

        var crunchScript = this.GetComponentInChildren<AnimalCrunches>();
        crunchScript.PlayCrunches(crunches);
    }

    private void PlaySalivaEmotion()
    {
        emotonManager.PlaySalivaEmotion();
    }

    private void StopSalivaEmotion()
    {
        emotonManager.StopSalivaEmotion();
    }

    public float GetJumpTime()
    {
        return 0;
    }

    public IngredientType[] GetFavoriteFood()
    {
        return this.favoriteFood;
    }

    public IngredientType[] GetNastyFood()
    {
        return this.nastyFood;
    }

    public void InitializeHeadController(Camera camera, Collider plane)
    {
        this.headController.Initialization(camera, plane);
    }

    public void StartEyeFollowFinger()
    {
        headController.StartFollow();
    }

    public void StopEyeFollowFinger()
    {
        headController.StopFollow();
    }

    public void StartLookAtTarget(Transform target)
    {
        this.headController.StartLookAtTarget(target);
    }

    public void StopLookAtTarget()
    {
        this.headController.StopLookAtTarget();
    }

}
