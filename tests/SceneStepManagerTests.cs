/*
 * Builds a scene by hand, with a tagged main camera, a SaladScene acting as the final scene, and a
 * bowl. It then checks how SceneStepManager.GoToScene moves the main camera, starts the step and
 * asks the loader for a scene that is not loaded.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class SceneStepManagerTests
{
	readonly Camera mainCamera;
	readonly SaladScene salad;

	// The salad step stands as the final scene, its start camera at x 5; starting it switches the bowl's collider off.
	public SceneStepManagerTests()
	{
		NewRun.Start();
		mainCamera = new GameObject("Main Camera").AddComponent<Camera>();
		// Camera.main returns only a camera tagged "MainCamera".
		mainCamera.tag = "MainCamera";
		salad = new GameObject("saladscene").AddComponent<SaladScene>();
		salad.sceneType = SceneType.FinalScene;
		salad.startCamera = new GameObject("startcamera").AddComponent<Camera>();
		salad.startCamera.enabled = false;
		salad.startCamera.transform.position = new Vector3(5, 0, 0);
		GameObject bowl = new GameObject("bowl");
		bowl.AddComponent<BoxCollider>();
		bowl.AddComponent<UnityInputDetectorBehaviour>();
		salad.saladFinalUtensil = bowl.AddComponent<SaladFinalUtensil>();
	}

	[Fact]
	public void RegisteredSceneIsEnteredAtOnceAndOneOfAnUnloadedLevelIsAskedOfTheLoader()
	{
		new GameObject("wokscene").AddComponent<WokScene>().sceneType = SceneType.WokScene;
		// One engine step runs before any GoToScene, so the scenes made above are registered when
		// the steps are asked for.
		Engine.Step();

		SceneStepManager.GoToScene(SceneType.FinalScene);
		// The default transition is immediate: the camera is at the start camera's x 5 at once,
		// and the step has started, switching the bowl's collider off.
		Assert.Equal(new Vector3(5, 0, 0), mainCamera.transform.position);
		Assert.False(salad.saladFinalUtensil.collider.enabled);

		// The wok step goes straight on to the fridge, whose level is not loaded.
		SceneStepManager.GoToScene(SceneType.WokScene);
		// The loader's next scene is the fridge and it loads "fridgelevel", while the current
		// scene stays WokScene and the previous one is FinalScene.
		Assert.Equal(SceneType.FridgeScene, AsianKitchenLoader.nextSceneType);
		Assert.Equal("fridgelevel", Loader.GetLoadingScene());
		Assert.Equal(SceneType.WokScene, SceneStepManager.GetCurrentSceneType());
		Assert.Equal(SceneType.FinalScene, SceneStepManager.GetPreviousSceneType());
	}

	[Fact]
	public void GradualTransitionStartsTheSceneWhenTheCameraArrives()
	{
		Engine.Step();
		// Gradually, after 0.5 seconds the camera is between x 0 and x 5 and the collider is still
		// on. After another 0.6 seconds it is at x 5 and the step has started.
		SceneStepManager.GoToScene(SceneType.FinalScene, TransitionType.Gradually);
		Engine.Run(0.5f);

		float x = mainCamera.transform.position.x;
		Assert.True(x > 0f && x < 5f);
		Assert.True(salad.saladFinalUtensil.collider.enabled);

		Engine.Run(0.6f);
		Assert.Equal(new Vector3(5, 0, 0), mainCamera.transform.position);
		Assert.False(salad.saladFinalUtensil.collider.enabled);
	}
}
