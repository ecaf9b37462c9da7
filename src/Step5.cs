/*
 * Runs step five, adding condiments. In Start it subscribes to every condiment's in-dish event.
 * The first condiment that lands shows the Done button and listens for its touch. Pressing Done
 * unsubscribes, hides the button, stops the condiment scene and hands over to
 * Sushi.OnCondimentsDone. isCondimentDoneButtonShowed is never cleared, so the button is shown at
 * most once per instance.
 */
using UnityEngine;

public class Step5 : MonoBehaviour {

    [SerializeField]
    private SushiScene sushiScene;
    [SerializeField]
    private Camera AddCondimentCamera;
    [SerializeField]
    private Sushi sushi;

    private bool isCondimentDoneButtonShowed = false;
    private Condiments condimentsController;
    // Use this for initialization
    void Start () {

        condimentsController = GetComponentInChildren<Condiments>();
        ICondiment[] condimentArray = condimentsController.GetCondiments();
        foreach (ICondiment condiment in condimentArray)
        {
            condiment.OnCondimentInDish += OnCondimentInDish;
        }
	}

    void OnDestroy()
    {
        CheckButtonsOnDestroy();
    }
    #region API
    public void InitializeStep()
    {

        sushiScene.MoveCameraTo(AddCondimentCamera, gameObject, "AddCondimentCameraDone");

    }

    /// <summary>
    /// This only starts the condiment scene for the move name this step requested.
    /// </summary>
    void OnCameraReady(string MoveName)
    {
        if (MoveName == "AddCondimentCameraDone")
            condimentsController.StartCondimentScene();
    }
    #endregion
    void OnCondimentInDish(ICondiment condiment)
    {
        if (!isCondimentDoneButtonShowed)
        {
            AsianKitchenButton doneButton = AsianKitchenUI.GetUIButtonByType(UIButtonType.Done);
            doneButton.ShowButton();
            doneButton.OnUIButtonTouch += OnDoneButtonClicked;
            isCondimentDoneButtonShowed = true;
        }
		
			
    }

    void OnDoneButtonClicked(UIButtonType buttonType)
    {
        AsianKitchenButton doneButton = AsianKitchenUI.GetUIButtonByType(UIButtonType.Done);
        // Unsubscribing before hiding means a second touch cannot run the hand-off twice.
        doneButton.OnUIButtonTouch -= OnDoneButtonClicked;
        doneButton.HideButton();
        condimentsController.StopCondimentScene();
        sushi.OnCondimentsDone();

    }
    /// <summary>
    /// The button is shared through AsianKitchenUI and outlives this object. If it is still visible
    /// when this is destroyed, the handler is removed and the button hidden so a later touch does
    /// not reach this object.
    /// </summary>
    private void CheckButtonsOnDestroy()
    {
        AsianKitchenButton doneButton = AsianKitchenUI.GetUIButtonByType(UIButtonType.Done);
        if (doneButton.IsVisible())
        {
            doneButton.OnUIButtonTouch -= OnDoneButtonClicked;
            doneButton.HideButton();
        }
    }

    
}
