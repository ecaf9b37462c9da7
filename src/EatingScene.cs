/// <summary>
/// / Eating scene. 1st scene to enter. This scene appear first. At this scene animal come show up door and come in. When animal sits on 
/// chair go to EatingTableScene
/// </summary>
using UnityEngine;

public class EatingScene : AsianKitchenScene
{
	public EatingScene()
	{
	}
	
	public override void InitializeScene ()
	{
		// The animal is only reset when not coming back from the table, so the animal that just
		// paid keeps its state.
		if(SceneStepManager.GetPreviousSceneType() != SceneType.EatingTableScene)
		{
			EatingSceneObjectHelper.GetInstance().animalController.Initialize();
		}
		
		EatingSceneObjectHelper objectHelper = EatingSceneObjectHelper.GetInstance();
		objectHelper.pandaController.Initialize();
		//show back button
		objectHelper.ShowBackButton();
	}

	public override void StartScene()
	{
		
		SceneType previousScene = SceneStepManager.GetPreviousSceneType();
		//open door only if you prev open door before
		if(previousScene == SceneType.Start || previousScene == SceneType.Undefined)
		{
			// The door is snapped shut with no tween before the animal waits outside.
			EatingSceneObjectHelper.GetInstance().mainDoor.GoToClosePosition();
			AnimalCome ();
		}
		//If panda just ate and waits for coins
		else if(previousScene == SceneType.EatingTableScene)
		{
			// No OnDoorOpen handler is added on this path, so the door just opens and closes back
			// after 1 s.
			Invoke("OpenDoor", 1);
		}
		else
		{
			EatingSceneObjectHelper.GetInstance().mainDoor.GoToClosePosition();
			// Any other previous scene skips the entrance and goes straight to the table.
			SceneStepManager.GoToScene(SceneType.EatingTableScene);	
		}
	}
	
	
	
	public void AnimalCome()
	{
		EatingSceneObjectHelper.GetInstance().animalController.AnimalWaitOutsideDoor();
		EatingSceneObjectHelper.GetInstance().mainDoor.OnDoorOpen += OnDoorOpen;
	}
	
	private void OpenDoor()
	{
		EatingSceneObjectHelper.GetInstance().mainDoor.OpenDoor();
	}
	
	private void CloseDoor()
	{
		EatingSceneObjectHelper.GetInstance().mainDoor.CloseDoor();
	}
	
	private void OnDoorOpen(EatingSceneDoor door)
	{
		// The handler unsubscribes first, so one AnimalCome walks the animal in only once.
		door.OnDoorOpen -= OnDoorOpen;
		AnimalComeIn();
	}
	
	void AnimalComeIn()
	{
		// Timing runs while the animal walks: hello at 0.7 s, table scene at 1.5 s.
		Invoke("GoToTableScene", 1.5f);
		Invoke("PandaSaysHelloToAnimal", 0.7f);
		EatingSceneObjectHelper.GetInstance().animalController.WalkToChair();
		EatingSceneObjectHelper.GetInstance().pandaController.LookAtAnimal();
	}
	
	private void PandaSaysHelloToAnimal()
	{
		EatingSceneObjectHelper.GetInstance().pandaController.SayHelloToAnimal();
	}
	
	void GoToTableScene()
	{
		SceneStepManager.GoToScene(SceneType.EatingTableScene, TransitionType.Gradually);
	}
}
