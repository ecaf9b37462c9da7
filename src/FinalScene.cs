/*
 * Runs the last assembly step of a dish. StartScene picks the buttons from the ingredient count:
 * with ingredients it shows Back, and with none it starts the condiment step and shows Done. It
 * then starts the utensil and disables its collider. Back stops the utensil, re-enables its
 * collider and fades to the cooking scene. Done finishes the dish 0.2 s later and jumps straight
 * to the eating scene. When the loader's in-animation completes, the dish is detached and kept
 * alive across the load. Awake registers the scene and publishes the first instance as a static
 * accessor, and OnDestroy undoes this and hides and unsubscribes any buttons still visible.
 */
using UnityEngine;

public class FinalScene : AsianKitchenScene 
{
    public CategoryType categoryType;

    /// <summary>
    /// The first FinalScene to wake wins. Only that same instance clears it on destroy.
    /// </summary>
    private static FinalScene instance;

    private FinalUtensil utensil;

    private void Awake()
    {
        SceneStepManager.RegisterScene(this);

        if (instance == null)
        {
            instance = this;
        }

        utensil = this.GetComponentInChildren<FinalUtensil>();
    }

    private void OnDestroy()
    {
        if (FinalScene.instance == this)
        {
            FinalScene.instance = null;
        }
        

        CustomLoader.OnLoadAnimationInComplete -= OnLoadAnimationIn;

        CheckButtonsOnDestroy();

        SceneStepManager.RemoveScene(this);
    }

    private void Start()
    {
        AsianKitchenManager.SetCategoryType(categoryType);

        // Subscribed here and removed in OnDestroy, so each scene instance listens only while it
        // exists.
        CustomLoader.OnLoadAnimationInComplete += OnLoadAnimationIn;
    }

    public FinalUtensil GetFinalUtensil()
    {
        return this.utensil;
    }

    public static FinalScene GetFinalScene()
    {
        return instance;
    }

    public override void InitializeScene()
    {
       
    }

    public override void StartScene()
    {
        // The two checks are complementary, so exactly one button is shown per start.
        if (IngredientsHelper.GetIngredients().Count != 0)
        {
            this.ShowUIBackButton();
        }

        if (IngredientsHelper.GetIngredients().Count == 0)
        {
            this.utensil.StartCondimentScene();
            this.ShowUIDoneButton();
        }

        utensil.FinalSceneStart();
     
        utensil.DesactivateCollider();
    }

    private void ShowUIDoneButton()
    {
        AsianKitchenUI.GetUIButtonByType(UIButtonType.Done).ShowButton();
        // Both buttons share OnUIButtonTouch, which dispatches on the button type.
        AsianKitchenUI.GetUIButtonByType(UIButtonType.Done).OnUIButtonTouch += OnUIButtonTouch;
    }

    private void SwingDoneButton()
    {
        AsianKitchenUI.GetUIButtonByType(UIButtonType.Done).SwingButton();
    }

    private void ShowUIBackButton()
    {
        AsianKitchenUI.GetUIButtonByType(UIButtonType.Back).ShowButton();
        AsianKitchenUI.GetUIButtonByType(UIButtonType.Back).OnUIButtonTouch += OnUIButtonTouch;
    }

    private void SwingBackButton()
    {
        AsianKitchenUI.GetUIButtonByType(UIButtonType.Back).SwingButton();
    }

    private void OnUIButtonTouch(UIButtonType buttonType)
    {
        if (buttonType == UIButtonType.Done)
        {
            this.FinalSceneDone();
        }
        else if (buttonType == UIButtonType.Back)
        {
            this.BackToKitchen();
        }
    }

    private void BackToKitchen()
    {
        AsianKitchenUI.GetUIButtonByType(UIButtonType.Back).HideButton();
        // Unsubscribing here means a later ShowUIBackButton does not stack a second handler. A
        // stacked handler would run BackToKitchen twice per touch.
        AsianKitchenUI.GetUIButtonByType(UIButtonType.Back).OnUIButtonTouch -= OnUIButtonTouch;

        this.utensil.FinalScenePaused();
        this.utensil.StopCondimentScene();
        utensil.ActivateCollider();
        GoToTheCookingScene();
    }

    private void GoToTheCookingScene()
    {
        SceneStepManager.GoToScene(SceneType.CookingScene, TransitionType.Gradually);

    }

    private void FinalSceneDone()
    {
        AsianKitchenUI.GetUIButtonByType(UIButtonType.Done).HideButton();
        AsianKitchenUI.GetUIButtonByType(UIButtonType.Done).OnUIButtonTouch -= OnUIButtonTouch;

        // Invoke looks the method up by its string name, so renaming GoToTheEatingScene would
        // silently stop the transition.
        this.Invoke("GoToTheEatingScene", 0.2f);
    }

    private void GoToTheEatingScene()
    {
        DishBase.GetInstance().FinishDish();
        SceneStepManager.GoToScene(SceneType.EatingScene, TransitionType.Directly);
    }

    private void OnLoadAnimationIn(CustomLoader loader)
    {
        // Stops every running iTween animation before the dish is handed over.
        iTween.Stop();
        CookingSceneObjectHelper.GetInstance().pandaController.HideSpoonInHand();
        utensil.FinalUtensilDone();

        DishBase dish = DishBase.GetInstance();
        // DontDestroyOnLoad applies only to root objects, so the dish is unparented first.
        dish.transform.parent = null;
        DontDestroyOnLoad(dish.gameObject);
    }

    private void CheckButtonsOnDestroy()
    {
        AsianKitchenButton doneButton = AsianKitchenUI.GetUIButtonByType(UIButtonType.Done);
        AsianKitchenButton backButton = AsianKitchenUI.GetUIButtonByType(UIButtonType.Back);

        // Only visible buttons are hidden and unsubscribed, matching the subscriptions made when
        // they were shown.
        if (doneButton.IsVisible())
        {
            AsianKitchenUI.GetUIButtonByType(UIButtonType.Done).HideButton();
            AsianKitchenUI.GetUIButtonByType(UIButtonType.Done).OnUIButtonTouch -= OnUIButtonTouch;
        }

        if (backButton.IsVisible())
        {
            backButton.HideButton();
            backButton.OnUIButtonTouch -= OnUIButtonTouch;
        }
    }
}
