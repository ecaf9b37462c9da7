/*
 * Runs the utensil step. Start finds the child Utensil, passes it this scene type and registers
 * the cleanup handler. StartScene turns the utensil's collider off and starts it. The Done button,
 * or a direct UtensilSceneDone call, hides the button and marks the utensil done. It then informs
 * CookingScene and switches to it directly. On destroy, a still-visible Done button is hidden and
 * its handler removed.
 */
using UnityEngine;

public class UtensilScene : AsianKitchenScene
{
	private Utensil utensil;
	
	public UtensilScene()
	{
	}
	
	private void  Start ()
	{
		utensil = GetComponentInChildren<Utensil>();
		utensil.SetUtensilSceneType(sceneType);
		OnBeingDestroyed += CheckButtonsOnDestroy;
	}
	
	public override  void  InitializeScene ()
	{
	}
	
	public override  void  StartScene ()
	{
		utensil.DesactivateCollider();
		utensil.UtensilStart();
	}
	
	
	public void ShowUIDoneButton()
	{
		AsianKitchenUI.GetUIButtonByType(UIButtonType.Done).ShowButton();
		// Each call adds one more handler; HideUIDoneButton removes one.
		AsianKitchenUI.GetUIButtonByType(UIButtonType.Done).OnUIButtonTouch += OnUIDoneButton;
	}
	
	
	private  void  HideUIDoneButton ()
	{
		// The button is hidden only while its collider is on, but the handler is always removed.
		if(AsianKitchenUI.GetUIButtonByType(UIButtonType.Done).collider.enabled)
		{
			AsianKitchenUI.GetUIButtonByType(UIButtonType.Done).HideButton();
		}
		AsianKitchenUI.GetUIButtonByType(UIButtonType.Done).OnUIButtonTouch -= OnUIDoneButton;
	}
	
	
	private void OnUIDoneButton(UIButtonType buttonType)
	{
		UtensilSceneDone();
	}
	
	
	public void UtensilSceneDone()
	{
		HideUIDoneButton();
		utensil.DesactivateCollider();
		
		GoToTheCookingScene();
	}
	
	
	private void GoToTheCookingScene()
	{
		//active input detector 
		utensil.ActivateCollider();
		utensil.UtensilDone();
		
		//finish this scene and start CookingScene
		var cookingScene = SceneStepManager.GetSceneByType(SceneType.CookingScene) as CookingScene;
		// CookingScene is told before the switch so it can act on the finished utensil.
		cookingScene.UtensilDone();
		SceneStepManager.GoToScene(SceneType.CookingScene, TransitionType.Directly);
	}
	
	public Utensil GetUtensil()
	{
		return utensil;
	}
	
	private void CheckButtonsOnDestroy()
	{
		if(AsianKitchenUI.GetUIButtonByType(UIButtonType.Done).IsVisible()){
			HideUIDoneButton();
		}
		// The handler removes itself, so it runs at most once.
		OnBeingDestroyed -= CheckButtonsOnDestroy;
	}
}
