using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class SushiStepsTests
{
	static GameObject Make(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	static T Make<T>(string name, Transform parent) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	static Animation Clips(GameObject go, params string[] names)
	{
		Animation animation = go.AddComponent<Animation>();
		foreach (string name in names)
		{
			animation.AddClip(new AnimationClip { name = name, length = 0.5f }, name);
		}
		return animation;
	}

	static Camera StepCamera(string name, float x)
	{
		Camera camera = Make<Camera>(name, null);
		camera.enabled = false;
		camera.transform.position = new Vector3(x, 5f, -10f);
		return camera;
	}

	static void AssertCameraAt(Camera target)
	{
		Assert.True(Vector3.Distance(Camera.main.transform.position, target.transform.position) < 0.01f, "camera not at " + target.name);
	}

	SushiScene scene;
	Sushi sushi;
	Step1 step1;
	Step4 step4;
	Rice rice;
	PlateForSushi plate;
	BoxCollider board;
	Camera start, spreadRice, putIngredients, roll, cut, putPieces, condiments;

	static T Draggable<T>(string name, Transform parent, float x) where T : Component
	{
		GameObject go = Make(name, parent);
		go.transform.position = new Vector3(x, 0f, 0f);
		go.AddComponent<BoxCollider>();
		go.AddComponent<UnityInputDetectorBehaviour>();
		go.AddComponent<Drag3d>().normal = Vector3.back;
		return go.AddComponent<T>();
	}

	static void Drag(Vector3 from, Vector3 to)
	{
		Vector3 a = Camera.main.WorldToScreenPoint(from);
		Vector3 b = Camera.main.WorldToScreenPoint(to);
		Input.SetMouse(a, true);
		Engine.Step();
		for (int i = 1; i <= 20; i++)
		{
			Input.SetMouse(Vector3.Lerp(a, b, i / 20f), true);
			Engine.Step();
		}
		Input.SetMouse(b, false);
		Engine.Step();
	}

	/// <summary>
	/// The sushi level with what its steps reach, built inactive and then woken as a level is.
	/// </summary>
	void BuildLevel()
	{
		Engine.Reset();
		PlayerPrefs.FilePath = Path.GetTempFileName();
		Camera main = Make<Camera>("Main Camera", null);
		main.gameObject.tag = "MainCamera";
		main.transform.position = new Vector3(0f, 0f, -10f);
		start = StepCamera("StartCamera", 0f);
		start.transform.position = main.transform.position;
		spreadRice = StepCamera("SpreadRiceCamera", 0f);
		spreadRice.transform.position = new Vector3(0f, 0f, -8f);
		putIngredients = StepCamera("PutIngredientsCamera", 10f);
		roll = StepCamera("RollSushiCamera", 20f);
		cut = StepCamera("CutCamera", 30f);
		putPieces = StepCamera("PutCuttedSushiCamera", 40f);
		condiments = StepCamera("AddCondimentCamera", 50f);

		GameObject panda = Make("Panda", null);
		panda.AddComponent<BoxCollider>();
		panda.AddComponent<UnityInputDetectorBehaviour>();
		panda.AddComponent<PandaEyeFollow>();
		Clips(panda, "idle");
		panda.AddComponent<Panda>();
		Engine.MakePrefab(panda);
		Engine.AddResource("prefab/Panda", panda);

		GameObject root = Make("SushiScene", null);
		root.SetActive(false);
		scene = root.AddComponent<SushiScene>();

		// What later steps touch stands aside, out of step one's view.
		Vector3 aside = new Vector3(100f, 0f, 0f);
		GameObject plateObject = Make("Plate", root.transform);
		plateObject.transform.position = aside;
		Clips(plateObject, "TakeOutPlate").clip = plateObject.animation["TakeOutPlate"].clip;
		for (int i = 0; i < 6; i++)
		{
			Make<SlotOnPlate>("Slot" + i, plateObject.transform);
		}
		plate = plateObject.AddComponent<PlateForSushi>();
		plateObject.AddComponent<SushiDish>();

		GameObject sushiObject = Make("Sushi", root.transform);
		sushiObject.transform.position = aside;
		sushiObject.AddComponent<UnityInputDetectorBehaviour>();
		Make<BoxCollider>("SeaweedAndRice", sushiObject.transform).transform.localPosition = Vector3.zero;
		SplitForMaki split = sushiObject.AddComponent<SplitForMaki>();
		split.enabled = false;
		sushi = sushiObject.AddComponent<Sushi>();

		step1 = Make<Step1>("Step1", root.transform);
		board = Make<BoxCollider>("Board", root.transform);
		board.size = new Vector3(3f, 3f, 0.1f);
		rice = Draggable<Rice>("Rice", step1.transform, -3f);
		rice.gameObject.AddComponent<MeshRenderer>();
		Clips(rice.gameObject, "spread").clip = rice.animation["spread"].clip;
		GameObject rollRice = Make("RollRice", rice.transform);
		rice.riceRollAnimation = Clips(rollRice, "ready", "rice_roll");
		rollRice.SetActive(false);
		Seaweed seaweed = Draggable<Seaweed>("Seaweed", step1.transform, 3f);
		seaweed.RollAnimation = Clips(Make("SeaweedRoll", seaweed.transform), "roll", "seaweed_ready");
		GameObject restSeaweeds = Make("RestSeaweeds", step1.transform);
		Clips(restSeaweeds, "SeaweedsAway").clip = restSeaweeds.animation["SeaweedsAway"].clip;

		Step2 step2 = Make<Step2>("Step2", root.transform);
		Conveyor conveyor = Make<Conveyor>("Conveyor", step2.transform);
		Clips(conveyor.gameObject, "ConveyorSlideIn");
		foreach (string sound in new[] { "rotatingSound", "SlideInSound", "SlideOutSound" })
		{
			Set(conveyor, sound, conveyor.gameObject.AddComponent<AudioSource>());
		}
		Set(conveyor, "conveyorRotate", Clips(Make("Belt", conveyor.transform), "RotateAnimation"));
		Make<BoundsLimitsForDrag3d>("DragLimit", step2.transform);

		Step3 step3 = Make<Step3>("Step3", root.transform);
		GameObject mat = Make("BambooMat", step3.transform);
		mat.transform.position = aside;
		mat.AddComponent<BoxCollider>();
		mat.AddComponent<UnityInputDetectorBehaviour>();
		Clips(mat, "roll", "bamboo_ready");
		BambooMat bambooMat = mat.AddComponent<BambooMat>();
		GameObject arrow = Make("ArrowHead", step3.transform);
		arrow.AddComponent<MeshRenderer>().sharedMaterial = new Material();
		arrow.AddComponent<ArrowHead>();

		step4 = Make<Step4>("Step4", root.transform);
		Make<SlashLineInSushi>("SlashLine", step4.transform);

		Step4f step4f = Make<Step4f>("Step4f", root.transform);
		Make<BoundsLimitsForDrag3d>("DragLimit", step4f.transform);

		Step5 step5 = Make<Step5>("Step5", root.transform);
		// Left off: the condiment table is step five's own business, not the order of the steps.
		Make<Condiments>("Condiments", step5.transform).enabled = false;

		Set(plate, "step4f", step4f);
		Set(plate, "putSushiSound", plateObject.AddComponent<AudioSource>());
		plate.detector = plateObject.AddComponent<BoxCollider>();
		plate.takeOutTray = Make("TakeOutTray", plateObject.transform);
		split.step4Manager = step4;
		Set(sushi, "sushiScene", scene);
		Set(sushi, "plate", plate);
		Set(sushi, "step4", step4);
		Set(sushi, "conveyor", conveyor);
		GameObject head = Make("Head", sushiObject.transform);
		head.transform.localPosition = Vector3.forward;
		Set(sushi, "headFlag", head);
		Set(sushi, "tailFlag", Make("Tail", sushiObject.transform));
		Set(step1, "sushiScene", scene);
		Set(step1, "sushi", sushi);
		Set(step1, "RestSeaweeds", restSeaweeds);
		Set(step1, "spreadRiceCamera", spreadRice);
		Set(step1, "startCamera", start);
		GameObject riceContainerObject = Make("RiceContainer", root.transform);
		Clips(riceContainerObject, "MoveRiceContainer", "hint");
		Set(riceContainerObject.AddComponent<riceContainer>(), "rice", rice);
		Set(step1, "RiceContainer", riceContainerObject);
		GameObject seaweedHint = Make("SeaweedAniController", root.transform);
		Clips(seaweedHint, "hint");
		seaweedHint.AddComponent<SeaweedAniController>();
		Set(step1, "SeaweedAniController", seaweedHint);
		Set(rice, "step1", step1);
		Set(rice, "board", board);
		Set(seaweed, "step1", step1);
		Set(seaweed, "board", board);
		Set(step2, "sushi", sushi);
		Set(step2, "sushiScene", scene);
		Set(step2, "PutIngredientsCamera", putIngredients);
		Set(step3, "sushiScene", scene);
		Set(step3, "rollSushiCamera", roll);
		Set(step3, "seaweed", seaweed);
		Set(step3, "rice", rice);
		BoxCollider cuttingBoard = Make<BoxCollider>("CuttingBoard", root.transform);
		cuttingBoard.transform.position = aside;
		Set(step3, "cuttingboardCollider", cuttingBoard);
		Set(bambooMat, "sushi", sushi);
		Set(bambooMat, "seaweed", seaweed);
		Set(bambooMat, "rice", rice);
		Set(bambooMat, "step3Mananger", step3);
		Set(bambooMat, "step1Manager", step1);
		Set(bambooMat, "rollSound", mat.AddComponent<AudioSource>());
		Set(step4, "sushiScene", scene);
		Set(step4, "cutCamera", cut);
		Set(step4, "sushi", sushi);
		Set(step4, "cutSushiSound", step4.gameObject.AddComponent<AudioSource>());
		Set(step4f, "sushiScene", scene);
		Set(step4f, "PutCuttedSushiCamera", putPieces);
		Set(step4f, "plate", plate);
		Set(step4f, "sushi", sushi);
		Set(step5, "sushiScene", scene);
		Set(step5, "AddCondimentCamera", condiments);
		Set(step5, "sushi", sushi);

		root.SetActive(true);
		Engine.Step();
	}

	[Fact]
	public void EachStepFinishingStartsTheNext()
	{
		BuildLevel();

		// Step one: the seaweed lands after the rice is already on the board.
		rice.SetIsOnBoard(true);
		step1.SendMessage("PutSeaweedDone");
		Engine.Run(1.5f);
		AssertCameraAt(putIngredients);

		scene.Step2Finished();
		Engine.Run(1.5f);
		AssertCameraAt(roll);

		sushi.RollSushiDone();
		Engine.Run(1.5f);
		AssertCameraAt(cut);

		// The fifth cut ends cutting; step four finishes half a second later.
		for (int i = 0; i < 5; i++)
		{
			step4.AddCutTime();
		}
		Engine.Run(0.4f);
		AssertCameraAt(cut);
		Engine.Run(1.5f);
		AssertCameraAt(putPieces);

		// A full plate ends step 4f; five pieces are not enough.
		for (int i = 0; i < 5; i++)
		{
			Make("piece", plate.GetEmptySlot().transform);
		}
		Engine.Run(1.5f);
		AssertCameraAt(putPieces);
		Make("piece", plate.GetEmptySlot().transform);
		Engine.Run(1.5f);
		AssertCameraAt(condiments);
	}

	[Fact]
	public void RicePutFirstWaitsForSpreadingAndSeaweed()
	{
		BuildLevel();
		scene.StartScene();

		Drag(rice.transform.position, board.transform.position);
		Engine.Run(1.5f);
		AssertCameraAt(spreadRice);

		// Rubbing to and fro over the rice spreads it; the camera goes back, and with the seaweed
		// still out step one is not finished.
		Vector3 left = board.transform.position + Vector3.left;
		Vector3 right = board.transform.position + Vector3.right;
		for (int i = 0; i < 8; i++)
		{
			Drag(board.transform.position, i % 2 == 0 ? left : right);
		}
		Engine.Run(1.5f);
		AssertCameraAt(start);
		Engine.Run(1.5f);
		AssertCameraAt(start);

		Drag(new Vector3(3f, 0f, 0f), board.transform.position);
		Engine.Run(1.5f);
		AssertCameraAt(putIngredients);
	}
}
