/*
 * Controls a cooking pot through a boiling degree from 0 to 1. The degree rises while Cooking and
 * falls while Cooling, and each frame it is pushed to the bubbles, smoke, floating bubbles,
 * ingredient motion and boil sound. StartCooking switches the effects on; they switch off when
 * cooling reaches zero or when EndUsing runs. Ingredients added with PutIngredientInThePot are
 * parented to the pot and gain cooked level while cooking. Once boiling physics is on, they also
 * move with the degree and are kept under a top limit. Colour, collider and spoon calls are
 * forwarded to child components.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pot : MonoBehaviour {

    /// <summary>
    /// Off leaves the degree untouched, Cooking raises it towards 1, and Cooling lowers it towards
    /// 0 and then switches to Off.
    /// </summary>
    public enum CookingState
    {
        Cooking,
        Cooling,
        Off
    }

    AudioSource[] audioSources;
    public CookingState cookingState;

    public ColorManager soupColorManager;

    /// <summary>
    /// MoveTowards keeps this between 0 and 1; only EndUsing resets it, so a restarted pot resumes
    /// from wherever cooling left it.
    /// </summary>
    private float boilingDegree = 0.0f;

    PotSmoke smoke;
    public GrowingBubbleManager growingBubble;
    public BoilingBubble boilingBubble;
    public FloatingBubble floatingBubble;
    public PotRipple potRipple;

   

    /// <summary>
    /// Degree change per second; at 0.05, a cold pot takes 20 seconds to reach full boil.
    /// </summary>
    public float heatingRate = 0.05f;
    public float coolingRate = 0.05f;

    private float startCookingTime = 0;
    private float startCoolingTime = 0;

    private List<IngredientBase> ingredients;
    public float ingredientMaxSpeed;
    Vector3 boilingDirection = new Vector3(0f,0f,0f);
    bool ingredientBoilingPhysicActivated;
    private float boilingMagnitude;

    public Transform topLimitForIngredients;
    bool topLimitActive = false;

    void Start () {
        cookingState = CookingState.Off;
        smoke = GetComponentInChildren<PotSmoke>();
        ingredients = new List<IngredientBase>();
        audioSources = GetComponentsInChildren<AudioSource>();
	}

    /// <summary>
    /// The boiled preparation is chosen only for a BoilingPotUtensil in the cooking scene; any
    /// other utensil, no utensil or no cooking scene gets the soup preparation.
    /// </summary>
    public void PrepareIngredientForThePot(IngredientBase anIngredient)
    {
        CookingScene cooking = null;
        Utensil utils = null;

        cooking = SceneStepManager.GetSceneByType(SceneType.CookingScene) as CookingScene;

        if (cooking != null)
        {
            utils = cooking.GetUtensilInUse();
        }
        

        if(utils != null)
        {
            

            if ( utils is BoilingPotUtensil)
            {

                anIngredient.PrepareBoiledIngredient();

            }
            else
            {

                anIngredient.PrepareSoupBoiledIngredient();
            }
        }
        else
        {
            anIngredient.PrepareSoupBoiledIngredient();
        }

    }

    public void PutIngredientInThePot(IngredientBase anIngredient)
    {
        // The collider is disabled and the pieces are gathered before parenting, then the
        // ingredient is placed at the IngredientPosition child, which must exist.
        ingredients.Add(anIngredient);
        anIngredient.collider.enabled = false;
        anIngredient.ConcentratePiecesInOnePoint();
        anIngredient.transform.parent = transform;

        anIngredient.transform.position = transform.FindChild("IngredientPosition").position;
       

        PlaySound("itemintopot");
    }
	
	void Update () {
	
        if(cookingState == CookingState.Cooking)
        {
            if(boilingDegree < 1)
            {
                boilingDegree = Mathf.MoveTowards(boilingDegree, 1, Time.deltaTime * heatingRate);
            }
            // The degree is pushed on every cooking frame, even after it reaches 1, so effects and
            // cooked level keep updating.
            UpdateBoilingDegree(boilingDegree);
            UpdateIngredientsCookedLevel();
        }  

        if(cookingState == CookingState.Cooling)
        {
            // Effects update only while the degree is above 0. On the frame after it reaches 0,
            // the state becomes Off and every boiling feature stops.
            if (boilingDegree > 0)
            {
                boilingDegree = Mathf.MoveTowards(boilingDegree, 0, Time.deltaTime * coolingRate);
                UpdateBoilingDegree(boilingDegree);
            }
                
            else
            {
                cookingState = CookingState.Off;
                DeactivateBoilingFeatures();
            }
        }
	}

    void ActivateBoilingFeatures()
    {
        growingBubble.Activate();
        smoke.Play();
        floatingBubble.StartParticleSystem();
        boilingBubble.StartAnimation();
        potRipple.ActivateRipple();
    }

    void DeactivateBoilingFeatures()
    {
        growingBubble.Desactivate();
        smoke.Stop();
        floatingBubble.StopParticleSystem();
        boilingBubble.StopAnimation();
        potRipple.DeactivateRipple();
    }

    /// <summary>
    /// Runs after every Update in the frame, and only while boiling physics is active.
    /// </summary>
    void LateUpdate ()
    {
        if (topLimitActive)
        {

            foreach (IngredientBase ingredientTopLimit in ingredients)
            {
                ingredientTopLimit.LimitBoilingMoves(topLimitForIngredients.position.y);
            }
        }

    }

    /// <summary>
    /// Does not reset boilingDegree, and PlaySound starts the boil sound at relative volume 0 so it
    /// then follows the degree.
    /// </summary>
    public void StartCooking()
    {
        cookingState = CookingState.Cooking;
        startCookingTime = Time.time;
        ActivateBoilingFeatures();
        transform.GetComponentInChildren<PotSoup>().ActivatePotSoup();
        soupColorManager.PlayColorChange();
        PlaySound("waterboil");

    }

    /// <summary>
    /// Only switches to Cooling and pauses the colour change; the effects stay on until Update
    /// brings the degree down to 0.
    /// </summary>
    public void StopCooking()
    {
        cookingState = CookingState.Cooling;
        startCoolingTime = Time.time;
        soupColorManager.PauseColorChange();
    }

    public void DeactivatePot()
    {
        cookingState = CookingState.Off;
        
    }

    public void ClearIngredients()
    {
        ingredients.Clear();
    }

    /// <summary>
    /// Sends one degree value to every degree-driven child; Update calls it each frame while
    /// heating or cooling.
    /// </summary>
    public void UpdateBoilingDegree(float boilingDegree)
    {
        UpdateIngredientsMovements(boilingDegree);
        smoke.UpdateSmokeState(boilingDegree);
        growingBubble.UpdateBubbleDegree(boilingDegree);
        boilingBubble.SetBoilingDegree(boilingDegree);
        floatingBubble.SetBoilingDegree(boilingDegree);
        UpdateBoilingSoundLevel(boilingDegree);
        
    }

    void UpdateBoilingSoundLevel(float boilingDegree)
    {
        foreach (AudioSource audioSource in audioSources)
        {
            if (audioSource.name == "waterboil")
            {
                audioSource.GetComponent<AudioVolumeControl>().SetRelativeVolume(boilingDegree);
            }
        }
    }

    void UpdateIngredientsCookedLevel()
    {
        // MoveTowards from 0 to 1 by deltaTime/10 equals deltaTime/10, so cooked level rises by
        // 0.1 per second; 10 seconds of cooking adds 1.
        float toAdd = Mathf.MoveTowards(0, 1, Time.deltaTime/10);

        foreach (IngredientBase ingredient in ingredients)
        {
            ingredient.SetCookedLevel(ingredient.GetCookedLevel() + toAdd);
        }
    }

    public void ActivateRotatingPotSoup()
    {
        transform.GetComponentInChildren<PotSoup>().ActivatePotSoup();
    }

    public void DeactivateRotatingPotSoup()
    {
        transform.GetComponentInChildren<PotSoup>().DesactivatePotSoup();
    }

    public void ActivateSpoonCollider()
    {
        transform.GetComponentInChildren<PotSpoonCollider>().StartSpoon();
    }

    public void DeactivateSpoonCollider()
    {
        transform.GetComponentInChildren<PotSpoonCollider>().StopSpoon();
    }

    void UpdateIngredientsMovements(float boilingDegree)
    {
        if(ingredientBoilingPhysicActivated)
        {
            // Ingredient speed scales linearly: with ingredientMaxSpeed 2 and degree 0.5, the
            // magnitude is 1.
            boilingMagnitude = ingredientMaxSpeed * boilingDegree;
            foreach(IngredientBase ingredient in ingredients)
            {
                ingredient.UpdateBoilingMove(boilingMagnitude);
                if(ingredient is MixtureIngredient)
                {
                    ( ingredient as MixtureIngredient ).SetAnimationSpeed(boilingDegree);
                }
            }
        }
        
            
    }

    /// <summary>
    /// Enables both the per-frame boiling moves and the top limit, and switches on physics for each
    /// ingredient already in the list.
    /// </summary>
    public void ActivateIngredientBoilingPhysics()
    {
        ingredientBoilingPhysicActivated = true;
        topLimitActive = true;

        foreach (IngredientBase ingredient in ingredients)
        {
            ingredient.ActivateBoilingPhysic();
        }
    }

    public void DeactivatePotIngredientPhysics()
    {
        ingredientBoilingPhysicActivated = false;
        topLimitActive = false;

        foreach (IngredientBase ingredient in ingredients)
        {
            ingredient.DectivateBoilingPhysic();
            
        }
    }

  

    public void ResetSoupColor()
    {
        soupColorManager.ResetColor();
    }
    public void SetToMixColor(Color color)
    {
        soupColorManager.SetToMixColor(color);
    }

    public void SetToMilkColor(Color color)
    {
        soupColorManager.SetToMilk();
        soupColorManager.SetToMixColor(color);
    }

    public Color GetToMixColor()
    {
        return soupColorManager.GetToMixColor();
    }
    
    public void SetChangeColorSpeed(float speed)
    {
        soupColorManager.ColorChangeSpeed = speed;
    }

    void PlayColorChange()
    {
        soupColorManager.PlayColorChange();
    }

    void PauseColorChange()
    {
        soupColorManager.PauseColorChange();
    }

    public void ActivateColliders()
    {
        // Colliders are enabled two seconds after the call, through Invoke by method name.
        Invoke("EnableColliders", 2f);
    }

    public void EnableColliders() {

        this.GetComponentInChildren<PotColliders>().ActivateColliders();

    }

    public void DeactivatePotCollider()
    {
        this.GetComponentInChildren<PotColliders>().DesactivateCollider();
    }


    /// <summary>
    /// Resets the pot completely, with the boil sound faded over half a second instead of cut. The
    /// Cooling state set by StopCooking is overwritten by DeactivatePot's Off, so Update does no
    /// gradual cooling afterwards.
    /// </summary>
    public void EndUsing()
    {
        StopCooking();
        DeactivatePotCollider();
        DeactivateBoilingFeatures();
        DeactivatePot();
        DeactivateRotatingPotSoup();
        DeactivateSpoonCollider();
        DeactivatePotIngredientPhysics();
        ResetSoupColor();
        ClearIngredients();
        boilingDegree = 0;
        FadeOutBoilingSound();
    }

    /// <summary>
    /// Plays every child AudioSource whose object name matches; the boil sound is first set to
    /// relative volume 0 so it rises with the degree.
    /// </summary>
    void PlaySound(string name)
    {
        foreach (AudioSource audioSource in audioSources)
        {
            if (audioSource.name == name)
            {
                if (audioSource.name == "waterboil")
                {
                    audioSource.GetComponent<AudioVolumeControl>().SetRelativeVolume(0f);
                }
                audioSource.Play();
            }
        }
    }

    void StopSound(string name)
    {
        foreach (AudioSource audioSource in audioSources)
        {
            if (audioSource.name == name)
            {
                audioSource.Stop();
            }
        }
    }

    private void FadeOutBoilingSound()
    {
        foreach (AudioSource audioSource in audioSources)
        {
            if (audioSource.name == "waterboil")
            {
                audioSource.GetComponent<AudioVolumeControl>().FadeOut(0.5f, false);
            }
        }
    }

}
