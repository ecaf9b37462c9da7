/*
 * Moves the panda through the fridge and cooking scenes. InitializeInFridge must run first, since
 * it gets the panda and the hand and container transforms the other methods use. When the
 * "GoToFridge" path ends, TakeContainerInHand turns the panda to the container. 0.1 s later
 * TakeContainer tweens it to the hands, and 0.12 s after that GoToKitchen parents it and walks
 * "GoToKitchen". In cooking, the end of "ingredientPath" places the ingredients and shows the
 * spoon. The panda then walks "finalDishPath" after 1.2 s and climbs the ladder 1 s later. While a
 * container is held, Update keeps its anchor between the hands every frame.
 */
using UnityEngine;

public class PandaControllerInKitchenScene : MonoBehaviour
{
	public float speedInFridgeScene;
	public float speedInCookingScene;
	public Transform positionInFridgeScene;
	public Transform positionInCookingScene;
	public IngredientContainer ingredientContainer;
	public Transform climbLadderOrientation;
	public KitchenSpoon spoon;

	private Transform containerPosition;
	private GameObject container;
	private Transform leftHand;
	private Transform rightHand;
	private Panda panda;
	private CookingScene cookingScene;
	/// <summary>
	/// sneezed makes the sneeze happen once per controller; pandaNo blocks repeated "no" clips for
	/// 2.5 s.
	/// </summary>
	private bool sneezed;
	private bool pandaNo;

	void Update()
	{
		if(container != null)
		{
			KeepContainerPosition();
		}
	}

	/// <summary>
	/// The panda persists across scenes, so a container still parented to it would go along.
	/// HideContainerInHand hides it and detaches it.
	/// </summary>
	void OnDestroy()
	{
		if(panda != null)
		{
			panda.OnPandaMoveFinish -= OnPandaMoveFinish;
			panda.PandaShowIdle -= PandaShowIdle;
		}
		if(DishBase.GetInstance() != null)
		{
			DishBase.GetInstance().OnTooMuchPepperInDish -= OnTooMuchPepperInDish;
			DishBase.GetInstance().OnTooMuchCondimentInDish -= OnTooMuchCondimentInDish;
		}
		if(container != null)
		{
			HideContainerInHand();
		}
	}

	public void InitializeInFridge()
	{
		panda = Panda.GetInstance();

		panda.moveSpeed = speedInFridgeScene;
		panda.transform.position = positionInFridgeScene.position;
		panda.OnPandaMoveFinish += OnPandaMoveFinish;
		panda.PandaShowIdle += PandaShowIdle;
		panda.SetPandaState(PandaState.InKitchen);

		containerPosition = panda.containerPosition;

		iTween.Stop(panda.gameObject);

		leftHand = panda.leftHand;
		rightHand = panda.rightHand;
	}

	public void PandaGoToKitchen()
	{
		panda.MoveThroughIwteenPath("GoToFridge");
		AnimalManager.GetAnimal().StartLookAtTarget(FridgeSceneObjectHelper.GetInstance().lookAtPanda);
	}

	private void OnPandaMoveFinish(string pathName)
	{
		if(pathName == "GoToFridge")
		{
			TakeContainerInHand(ingredientContainer.gameObject);
			panda.ShowIdle();
			panda.collider.enabled = false;
		}
		if(pathName == "GoToKitchen")
		{
			panda.transform.FindChild("3dmodel").collider.enabled = false;

			FridgeScene scene = SceneStepManager.GetSceneByType(SceneType.FridgeScene) as FridgeScene;
			scene.OnPandaGoToKitchen();
			panda.collider.enabled = false;
		}
		if(pathName == "ingredientPath")
		{
			cookingScene.PutAndPrepareIngredientOnKitchenTable();
			Invoke("MovePandaToFinalUtensil", 1.2F);
			TakeSpoonInHand();
		}
	}

	/// <summary>
	/// Places the anchor midway between the hands, then 0.7 further along its local z. The tilt is
	/// the angle between up and the hand-to-hand vector, minus 90. Level hands give 90 - 90 = 0,
	/// and a vector at 80° from up gives -10. The sign then follows which hand is lower. During
	/// "putingredientontable" the tilt is multiplied by 4.
	/// </summary>
	private void KeepContainerPosition()
	{
		containerPosition.position = (leftHand.position+rightHand.position)/2F;
		containerPosition.localPosition = Vector3Helper.ModifyZ(containerPosition.localPosition, containerPosition.localPosition.z + 0.7F);
		float angle = (Vector3.Angle(Vector3.up, leftHand.position-rightHand.position) - 90F);
		containerPosition.rotation = panda.transform.rotation;
		if(panda.IsPlaying("putingredientontable"))
		{
			angle *= 4F;
		}
		if(leftHand.position.y < rightHand.position.y)
		{
			containerPosition.Rotate(0, 0, -angle);
		}
		else
		{
			containerPosition.Rotate(0, 0, angle);
		}
	}

	/// <summary>
	/// Turns only around y toward the container over 0.1 s, then takes it once that turn is done.
	/// </summary>
	public void TakeContainerInHand(GameObject container)
	{
		this.container = container;
		panda.SetPandaState(PandaState.WithContainer);
		Vector3 v = container.transform.position - panda.transform.position;
		Quaternion q1 = Quaternion.LookRotation(v);
		Vector3 q2 = q1.eulerAngles;
		q2.x = 0F;
		q2.z = 0F;
		LeanTween.rotate(panda.gameObject, q2, .1F);
		Invoke("TakeContainer", .1F);
	}

	private void TakeContainer()
	{
		Invoke("GoToKitchen", .12F);
		Vector3 rotation = panda.containerPosition.rotation.eulerAngles;
		// The container's target rotation is the anchor's rotation turned 180° around y.
		rotation.y -= 180;
		LeanTween.move(container.gameObject, panda.containerPosition.transform.position, 0.1F);
		LeanTween.rotate(container.gameObject, rotation, 0.1F);
	}

	private void GoToKitchen()
	{
		panda.MoveThroughIwteenPath("GoToKitchen");
		container.transform.parent = panda.containerPosition;
		// After parenting, a fixed local offset and zero rotation fix the container in the hands.
		container.transform.localPosition = new Vector3(-0.004F, 0.001F, -0.05F);
		container.transform.localRotation = Quaternion.Euler(0F, 0F, 0F);
		AnimalManager.GetAnimal().StartLookAtTarget(FridgeSceneObjectHelper.GetInstance().lookAtKitchen);
	}

	/// <summary>
	/// Uses the panda field, so InitializeInFridge must already have run on this component.
	/// </summary>
	public void InitializeInKitchen(CookingScene cookingScene)
	{
		this.cookingScene = cookingScene;
		panda.GetComponentInChildren<Collider>().enabled = false;
		panda.moveSpeed = speedInCookingScene;
		DishBase.GetInstance().OnTooMuchPepperInDish += OnTooMuchPepperInDish;
		DishBase.GetInstance().OnTooMuchCondimentInDish += OnTooMuchCondimentInDish;
	}

	public void PandaGoToIngredientInitialPosition()
	{
		panda.transform.position = positionInCookingScene.position;
		panda.MoveThroughIwteenPath("ingredientPath");
	}

	private void MovePandaToFinalUtensil()
	{
		panda.MoveThroughIwteenPath("finalDishPath");
		Invoke("ClimbLadder", 1F);
	}

	public void HideContainerInHand()
	{
		if(container != null)
		{
			Renderer[] containerRenderer = container.GetComponentsInChildren<Renderer>();
			foreach(Renderer renderer in containerRenderer)
			{
				renderer.enabled = false;
			}
			container.transform.parent = null;
		}
		// Runs even with no container and sets the state back to InKitchen, so later walks use the
		// plain walk clip.
		container = null;
		panda.SetPandaState(PandaState.InKitchen);
	}

	/// <summary>
	/// The move lasts exactly one walk_ladder clip. The turn starts at 90% of that time and takes
	/// the last 10%, so both end together: for a 2 s clip, it turns from 1.8 s to 2 s.
	/// oncompletetarget makes iTween call OnClimbLadderFinish on this controller, not on the panda.
	/// </summary>
	public void ClimbLadder()
	{
		float delay = panda.GetAnimationTime(PandaAnimations.walkLadder);
		iTween.MoveTo(panda.gameObject, iTween.Hash
		              (
			"position", climbLadderOrientation.position,
			"easetype", iTween.EaseType.linear,
			"time", delay,
			"oncomplete", "OnClimbLadderFinish",
			"oncompletetarget", gameObject)
		              );

		iTween.RotateTo(panda.gameObject, iTween.Hash
		                (
			"rotation", climbLadderOrientation.rotation.eulerAngles,
			"easetype", iTween.EaseType.linear,
			"delay", .9F * delay,
			"time", .1F * delay)
		                );
		panda.PlayPandaAnimation(PandaAnimations.walkLadder);
	}

	private void OnClimbLadderFinish()
	{
		panda.collider.enabled = true;
		cookingScene.OnClimbLadderFinish();
	}

	public void LookAtIngredient()
	{
		if(panda.IsPlaying(PandaAnimations.cookingIdle))
		{
			panda.PlayPandaAnimation(PandaAnimations.putIngredient);
		}
	}

	public void TakeSpoonInHand()
	{
		spoon.ShowSpoon();
		spoon.transform.parent = rightHand;
		spoon.transform.localPosition = new Vector3(0,0,0);
		spoon.transform.localRotation = Quaternion.Euler(0F, 0F, 0F);
	}

	public void HideSpoonInHand()
	{
		if(spoon != null)
		{
			Destroy(spoon.gameObject);
		}
	}

	private void PandaShowIdle()
	{
		panda.PlayPandaAnimation(PandaAnimations.cookingIdle);
	}

	public void ActivatePandaCollider()
	{
		panda.collider.enabled = true;
	}

	public void DeactivatePandaCollider()
	{
		panda.collider.enabled = false;
	}

	private void OnTooMuchPepperInDish()
	{
		// The first time there is too much pepper the panda sneezes; after that, pepper is handled
		// like too much condiment.
		if(!sneezed)
		{
			sneezed = true;
			panda.PlayPandaAnimation(PandaAnimations.sneeze);
		}
		else
		{
			OnTooMuchCondimentInDish();
		}
	}

	private void OnTooMuchCondimentInDish()
	{
		// Skipped while "no" or "sneeze" is playing, and for 2.5 s after the last "no" until
		// DisablePandaNo clears the flag.
		if(!pandaNo &&!panda.IsPlaying(PandaAnimations.no) && !panda.IsPlaying(PandaAnimations.sneeze))
		{
			pandaNo = true;
			panda.PlayPandaAnimation(PandaAnimations.no);
			Invoke("DisablePandaNo", 2.5F);
		}
	}

	private void DisablePandaNo()
	{
		pandaNo = false;
	}
}
