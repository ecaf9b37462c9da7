/*
 * Acts as the eating scene's singleton registry of the controllers, props, cameras and sounds that
 * scene steps look up through GetInstance. It also manages the Home button. ShowBackButton
 * subscribes the touch and Android back handlers once. A Home tap switches the animal and returns
 * to the Start scene, while the Android back button only hides the button. OnDestroy removes those
 * handlers and hides a still-visible button.
 */
using UnityEngine;

public class EatingSceneObjectHelper : MonoBehaviour
{		
	// Animal's script for controlling animation
	public AnimalControllerInEatingScene animalController;	
	
	//Panda
	public PandaControllerInEatingScene pandaController;
	
	//Dish fly into eating table waypoints
	public Transform[] DishFlyToTableWaypoints;
	public Transform tablePosition;	
	public Transform leavePosition;
	public Collider[] dishDragColliders;
	public AnimalFeedBackBubble feedBackBubble;
	
	public EatingSceneDishTray dishTray;
	public RecycleBin recycleBin;
	public Coins coins;
	public EatingSceneDoor mainDoor;
	public EatingSceneDoor mainDoorSlightlyOpen;
	
	public CameraMoveIn cameraMoveIn;
	public Camera eatingTableCamera;
	public Camera dishTrayCamera;
	public Camera doorCamera;
	public Camera startCamera;
	
	//sounds
	public AudioSource flyToTableSound;
	public AudioSource applauseSound;
	
	private static EatingSceneObjectHelper instance;
	
	void Awake () 
	{
		// The first instance wins; any later copy destroys its whole GameObject.
		if (instance == null) 
		{
			instance = this;
		}
		else
		{
			Destroy(gameObject);				
		}	
	}
	
	private void OnDestroy()
	{
		// Cleared only when this object is the registered one, so a destroyed duplicate leaves the
		// live instance in place.
		if(instance == this)
		{
			instance = null;
		}
		// A Home button still showing loses these handlers and disappears along with the scene.
		AsianKitchenButton backButton = AsianKitchenUI.GetUIButtonByType(UIButtonType.Home);
		if(backButton.IsVisible()) 
		{
			AndroidBackButton.OnBackButtonTouch -= HideBackButton;
			backButton.OnUIButtonTouch -= OnBackButtonTouch;
			backButton.ButtonDisappear();
		}
	}
	
	public void ShowBackButton()
	{
		AsianKitchenButton backButton = AsianKitchenUI.GetUIButtonByType(UIButtonType.Home);
		// The visibility check stops the handlers being subscribed twice.
		if(!backButton.IsVisible()) 
		{
			backButton = AsianKitchenUI.GetUIButtonByType(UIButtonType.Home); //back
			backButton.OnUIButtonTouch += OnBackButtonTouch;
			AndroidBackButton.OnBackButtonTouch += HideBackButton;
			backButton.ButtonAppear();
		}
	}
	
	
	public void HideBackButton()
	{
		AndroidBackButton.OnBackButtonTouch -= HideBackButton;
		AsianKitchenButton backButton = AsianKitchenUI.GetUIButtonByType(UIButtonType.Home);
		backButton.OnUIButtonTouch -= OnBackButtonTouch;
		backButton.HideButton();
	}
	
	private  void  OnBackButtonTouch ( UIButtonType button )
	{   
		GoToTheGateScene();
		HideBackButton();
		// Navigation is started before the button is hidden, then the Android back button is
		// disabled.
		AndroidBackButton.backButtonIsEnabled = false;
	}
	
	private void GoToTheGateScene()
	{
		AnimalManager.SwitchAnimal();
		SceneStepManager.GoToScene(SceneType.Start);
	}
	
	
	/// <summary>
	/// Returns null before the first Awake and after the instance is destroyed.
	/// </summary>
	public static EatingSceneObjectHelper GetInstance()
	{
		return instance;
	}
}
