/*
 * Handles the table step. StartScene seats the animal and, if a dish exists, either has the panda
 * serve a finished dish or throws away an unfinished one so the animal chooses again.
 * ChooseCategory stores the category and sends the panda to the kitchen, and GoToKitchenScene
 * later loads the scene picked there. After the coins, the panda plays happy, then bye, and two
 * seconds later the scene returns to EatingScene.
 */
using UnityEngine;

public class EatingTableScene : AsianKitchenScene
{
	public delegate void AnimalIsLeaving();
	/// <summary>
	/// Static event, so subscribers outlive this scene unless they unsubscribe.
	/// </summary>
	public static event AnimalIsLeaving OnAnimalLeave;
	
	SceneType sceneToGo;
	
	[SerializeField]
	private Camera eatingCamera;
	
	public EatingTableScene()
	{
	}
	
	// Use this for initialization
	public override void InitializeScene ()
	{
	}
	
	//eating scene ready
	public override void StartScene()
	{
		EatingSceneObjectHelper.GetInstance().animalController.InitializeAtTable();
		DishBase dish = DishBase.GetInstance();
		// With no dish, only InitializeAtTable runs.
		if(dish != null)
		{
			EatingSceneObjectHelper.GetInstance().animalController.SetAnimalOnChair();
			PandaControllerInEatingScene panda = EatingSceneObjectHelper.GetInstance().pandaController;
			if(dish.IsDishFinished())
			{
				panda.TakeDishInHand();
				panda.ServaDish();	
			}
			else
			{
				panda.SetAtTablePosition();
				panda.InitializeOnBackButtonFromKitchen();	
				Destroy(dish.gameObject);
				EatingSceneObjectHelper.GetInstance().animalController.SitOnChairAndDecideWhatToEat();
			}
		}
	}
	
	
	public void ChooseCategory(CategoryType category)
	{
		AsianKitchenManager.SetCategoryType(category);
		// A category value X maps to the SceneType named XScene; Enum.Parse throws
		// ArgumentException when no such member exists.
		string sceneName = category.ToString() + "Scene";
		sceneToGo = (SceneType) System.Enum.Parse(typeof(SceneType), sceneName) ;	
		EatingSceneObjectHelper objectHelper = EatingSceneObjectHelper.GetInstance();
		objectHelper.pandaController.PandaGoToKitchen();
	}
	
	
	public void GoToKitchenScene()
	{
		SceneStepManager.GoToScene(sceneToGo);
	}
	
	public void OnPandaGetCoins()
	{
		Panda.GetInstance().PlayPandaAnimation("happy", 1f);
		// The leave waits exactly the length of the happy animation.
		Invoke("AnimalLeave", Panda.GetInstance().GetAnimationTime("happy"));
	}
	
	private void AnimalLeave()
	{
		Panda.GetInstance().PlayPandaAnimation("bye", 1f);
		EatingSceneObjectHelper.GetInstance().animalController.StandUp();
		Invoke("GoToEatingScene", 2f);
		if(OnAnimalLeave != null)
		{
			OnAnimalLeave();
		}
	}
	
	private void GoToEatingScene()
	{
		SceneStepManager.GoToScene(SceneType.EatingScene, TransitionType.Gradually);
	}

	public Camera GetEatingCamera()
	{
		return eatingCamera;
	}
}
