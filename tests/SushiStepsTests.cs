/*
 * Builds the sushi level by hand, with a main camera, a disabled camera for each step and the
 * objects each step script reaches, then checks that each step's end hands over to the next. The
 * constructor wires the step scripts to the scene, the sushi, the plate and their cameras through
 * Kit.Add and Kit.Set, wakes them and runs one engine step. Next lets 1.5 seconds pass and checks
 * that the main camera has reached a given step camera. Drag moves a pressed mouse between two
 * world points over several frames. One fact calls the steps' finishing methods directly, and the
 * other plays step one with drags.
 */
using UnityEngine;
using Xunit;

/// <summary>The sushi kitchen's steps in order: each step finishing starts the next, whose camera it moves to.</summary>
[Collection("engine")]
public class SushiStepsTests
{
	SushiScene scene;
	Step1 step1;
	Step4 step4;
	Rice rice;
	PlateForSushi plate;
	/// <summary>
	/// Step cameras are told apart by position: x runs 0, 10, 20 up to 50, and SpreadRiceCamera
	/// shares x 0 with StartCamera, differing only in z (-8 against -10).
	/// </summary>
	Camera start, spreadRice, putIngredients, roll, cut, putPieces, condiments;

	/// <summary>
	/// Creates a camera object at (x, 0, z) that is not the main camera and switches it off; Next
	/// compares positions against its transform.
	/// </summary>
	static Camera StepCamera(string name, float x, float z = -10f)
	{
		Camera camera = Kit.Cam(Kit.Obj(name, null, x, 0f, z), false);
		camera.enabled = false;
		return camera;
	}

	/// <summary>
	/// A touchable 1 by 1 object at x under the parent, whose Drag3d normal points back toward the
	/// main camera at z -10.
	/// </summary>
	static GameObject Draggable(string name, Transform parent, float x)
	{
		GameObject go = Kit.Obj(name, parent, x);
		Kit.Touchable(go, 1f, 1f);
		go.AddComponent<Drag3d>().normal = Vector3.back;
		return go;
	}

	/// <summary>The sushi level with what its steps reach (what later steps touch stands aside, at x 100), woken as a level is.</summary>
	public SushiStepsTests()
	{
		NewRun.Start();
		GameAssets.Add();
		Kit.Cam(Kit.Obj("Main Camera", null, 0f, 0f, -10f), true);
		start = StepCamera("StartCamera", 0f);
		spreadRice = StepCamera("SpreadRiceCamera", 0f, -8f);
		putIngredients = StepCamera("PutIngredientsCamera", 10f);
		roll = StepCamera("RollSushiCamera", 20f);
		cut = StepCamera("CutCamera", 30f);
		putPieces = StepCamera("PutCuttedSushiCamera", 40f);
		condiments = StepCamera("AddCondimentCamera", 50f);

		Transform root = Kit.Obj("SushiScene").transform;
		scene = root.gameObject.AddComponent<SushiScene>();
		GameObject board = Kit.Obj("Board", root);
		Kit.Box(board, 3f, 3f, 0.1f);
		step1 = Kit.Obj("Step1", root).AddComponent<Step1>();
		GameObject riceObject = Draggable("Rice", step1.transform, -3f);
		riceObject.AddComponent<MeshRenderer>();
		Animation spread = Kit.Clips(riceObject, 0.5f, "spread");
		// The spread clip is also set as the Animation's default clip.
		spread.clip = spread["spread"].clip;
		GameObject rollRice = Kit.Obj("RollRice", riceObject.transform);
		// The rolled-up rice starts hidden.
		rollRice.SetActive(false);
		rice = Kit.Add<Rice>(riceObject, "step1", step1, "board", board, "riceRollAnimation", Kit.Clips(rollRice, 0.5f, "ready", "rice_roll"));
		GameObject seaweedObject = Draggable("Seaweed", step1.transform, 3f);
		Seaweed seaweed = Kit.Add<Seaweed>(seaweedObject, "step1", step1, "board", board,
			"RollAnimation", Kit.Clips(Kit.Obj("SeaweedRoll", seaweedObject.transform), 0.5f, "roll", "seaweed_ready"));
		GameObject riceContainerObject = Kit.Obj("RiceContainer", root);
		Kit.Clips(riceContainerObject, 0.5f, "MoveRiceContainer", "hint");
		Kit.Add<riceContainer>(riceContainerObject, "rice", rice);
		GameObject seaweedHint = Kit.Obj("SeaweedAniController", root);
		Kit.Clips(seaweedHint, 0.5f, "hint");
		seaweedHint.AddComponent<SeaweedAniController>();

		GameObject plateObject = Kit.Obj("Plate", root, 100f);
		Kit.Clips(plateObject, 0.5f, "TakeOutPlate");
		// Six slots, Slot0 to Slot5, hold the six pieces that five cuts make; the first fact fills
		// them through GetEmptySlot.
		for (int i = 0; i < 6; i++) Kit.Obj("Slot" + i, plateObject.transform).AddComponent<SlotOnPlate>();
		plateObject.AddComponent<SushiDish>();
		plate = plateObject.AddComponent<PlateForSushi>();
		GameObject sushiObject = Kit.Obj("Sushi", root, 100f);
		Kit.Box(Kit.Obj("SeaweedAndRice", sushiObject.transform, 100f), 1f, 1f);
		// SplitForMaki starts disabled, and its step4Manager can only be set once Step4 exists
		// further down.
		sushiObject.AddComponent<SplitForMaki>().enabled = false;
		Sushi sushi = Kit.Add<Sushi>(sushiObject, "sushiScene", scene, "plate", plate,
			"headFlag", Kit.Obj("Head", sushiObject.transform, 100f, 0f, 1f), "tailFlag", Kit.Obj("Tail", sushiObject.transform, 100f));
		Kit.Set(step1, "sushiScene", scene, "sushi", sushi, "spreadRiceCamera", spreadRice, "startCamera", start,
			"RestSeaweeds", Kit.Clips(Kit.Obj("RestSeaweeds", step1.transform), 0.5f, "SeaweedsAway"),
			"RiceContainer", riceContainerObject, "SeaweedAniController", seaweedHint);

		GameObject step2 = Kit.Obj("Step2", root);
		GameObject conveyor = Kit.Obj("Conveyor", step2.transform);
		Kit.Clips(conveyor, 0.5f, "ConveyorSlideIn");
		Kit.Add<Conveyor>(conveyor, "rotatingSound", Kit.Sound(conveyor, "rotating"), "SlideInSound", Kit.Sound(conveyor, "in"),
			"SlideOutSound", Kit.Sound(conveyor, "out"), "conveyorRotate", Kit.Clips(Kit.Obj("Belt", conveyor.transform), 0.5f, "RotateAnimation"));
		Kit.Add<Step2>(step2, "sushi", sushi, "sushiScene", scene, "PutIngredientsCamera", putIngredients);

		GameObject step3 = Kit.Obj("Step3", root);
		GameObject mat = Kit.Obj("BambooMat", step3.transform, 100f);
		Kit.Touchable(mat, 1f, 1f);
		Kit.Clips(mat, 0.5f, "roll", "bamboo_ready");
		GameObject arrow = Kit.Obj("ArrowHead", step3.transform);
		arrow.AddComponent<MeshRenderer>().sharedMaterial = new Material();
		arrow.AddComponent<ArrowHead>();
		Step3 step3Script = Kit.Add<Step3>(step3, "sushiScene", scene, "rollSushiCamera", roll, "seaweed", seaweed, "rice", rice,
			"cuttingboardCollider", Kit.Box(Kit.Obj("CuttingBoard", root, 100f), 1f, 1f));
		Kit.Add<BambooMat>(mat, "sushi", sushi, "seaweed", seaweed, "rice", rice, "step3Mananger", step3Script,
			"step1Manager", step1, "rollSound", Kit.Sound(mat, "roll"));

		step4 = Kit.Obj("Step4", root).AddComponent<Step4>();
		Kit.Obj("SlashLine", step4.transform).AddComponent<SlashLineInSushi>();
		Kit.Set(step4, "sushiScene", scene, "cutCamera", cut, "sushi", sushi, "cutSushiSound", Kit.Sound(step4.gameObject, "cut"));
		// Set here because Step4 is created only a few lines above.
		sushiObject.GetComponent<SplitForMaki>().step4Manager = step4;
		GameObject step4f = Kit.Obj("Step4f", root);
		Kit.Obj("DragLimit", step4f.transform).AddComponent<BoundsLimitsForDrag3d>();
		Kit.Add<Step4f>(step4f, "sushiScene", scene, "PutCuttedSushiCamera", putPieces, "plate", plate, "sushi", sushi);
		// The plate gets its step4f reference only after Step4f has been added.
		Kit.Set(plate, "step4f", step4f);

		GameObject step5 = Kit.Obj("Step5", root);
		// Left off (its table is step five's own business, not the order of the steps): starting it logs an error at the end.
		Kit.Obj("Condiments", step5.transform).AddComponent<Condiments>().enabled = false;
		Kit.Add<Step5>(step5, "sushiScene", scene, "AddCondimentCamera", condiments, "sushi", sushi);

		// The engine step after waking lets every wired script run its first frame before a fact
		// acts.
		Kit.Wake();
		Engine.Step();
	}

	static void Next(Camera camera)
	{
		// Every camera move has to finish within these 1.5 seconds; the main camera must then be
		// within 0.01 units of the target camera.
		Engine.Run(1.5f);
		Assert.True(Vector3.Distance(Camera.main.transform.position, camera.transform.position) < 0.01f, "camera not at " + camera.name);
	}

	static void Drag(Vector3 from, Vector3 to)
	{
		Vector3 a = Camera.main.WorldToScreenPoint(from), b = Camera.main.WorldToScreenPoint(to);
		// Twenty-one pressed frames go from a to b in steps of 1/20, then one released frame at b
		// ends the drag.
		for (int i = 0; i <= 20; i++)
		{
			Input.SetMouse(Vector3.Lerp(a, b, i / 20f), true);
			Engine.Step();
		}
		Input.SetMouse(b, false);
		Engine.Step();
	}

	[Fact]
	public void EachStepFinishingStartsTheNext()
	{
		// Step one: the seaweed lands after the rice is already on the board.
		rice.SetIsOnBoard(true);
		// Because the rice is already on the board, PutSeaweedDone finishes step one, which moves
		// the camera to PutIngredientsCamera.
		step1.SendMessage("PutSeaweedDone");
		Next(putIngredients);
		scene.Step2Finished();
		Next(roll);
		// Step three ends when the sushi reports that its roll is done.
		scene.GetComponentInChildren<Sushi>().RollSushiDone();
		Next(cut);
		// The fifth cut ends cutting; a full plate ends step 4f.
		for (int i = 0; i < 4; i++) step4.AddCutTime();
		// After only four cuts, the camera is still at the cut camera.
		Next(cut);
		step4.AddCutTime();
		Next(putPieces);
		// Five pieces leave one slot empty, so the camera stays put; the sixth piece fills the
		// plate and moves it on to the condiments.
		for (int i = 0; i < 5; i++) Kit.Obj("piece", plate.GetEmptySlot().transform);
		Next(putPieces);
		Kit.Obj("piece", plate.GetEmptySlot().transform);
		Next(condiments);
	}

	[Fact]
	public void RicePutFirstWaitsForSpreadingAndSeaweed()
	{
		// StartScene begins step one, and dragging the rice from x -3 onto the board at the origin
		// moves the camera to SpreadRiceCamera.
		scene.StartScene();
		Drag(rice.transform.position, Vector3.zero);
		Next(spreadRice);
		// Rubbing to and fro over the rice spreads it; the camera goes back, and with the seaweed
		// still out step one is not finished.
		for (int i = 0; i < 8; i++) Drag(Vector3.zero, i % 2 == 0 ? Vector3.left : Vector3.right);
		Next(start);
		// Checking a second time shows that the camera stays at start for a further 1.5 seconds.
		Next(start);
		// Dragging the seaweed from x 3 onto the board then finishes step one.
		Drag(new Vector3(3f, 0f, 0f), Vector3.zero);
		Next(putIngredients);
	}
}
