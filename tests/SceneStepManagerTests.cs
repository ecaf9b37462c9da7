using UnityEngine;
using Xunit;

[Collection("engine")]
public class SceneStepManagerTests
{
	readonly Camera mainCamera;

	public SceneStepManagerTests()
	{
		Engine.Reset();
		PlayerPrefs.FilePath = System.IO.Path.GetTempFileName();
		GameObject cameraObject = new GameObject("Main Camera");
		cameraObject.tag = "MainCamera";
		mainCamera = cameraObject.AddComponent<Camera>();
	}

	// The salad step stands as the final scene; starting it switches the bowl's collider off.
	static SaladScene NewSaladScene(Vector3 cameraPosition)
	{
		SaladScene scene = new GameObject("saladscene").AddComponent<SaladScene>();
		scene.sceneType = SceneType.FinalScene;
		scene.startCamera = new GameObject("startcamera").AddComponent<Camera>();
		scene.startCamera.enabled = false;
		scene.startCamera.transform.position = cameraPosition;
		GameObject bowl = new GameObject("bowl");
		bowl.AddComponent<BoxCollider>();
		bowl.AddComponent<UnityInputDetectorBehaviour>();
		scene.saladFinalUtensil = bowl.AddComponent<SaladFinalUtensil>();
		return scene;
	}

	[Fact]
	public void LoadedSceneIsEnteredAtOnceWithTheCameraAtItsStart()
	{
		SaladScene scene = NewSaladScene(new Vector3(5, 0, 0));
		Engine.Step();

		SceneStepManager.GoToScene(SceneType.FinalScene);

		Assert.Equal(SceneType.FinalScene, SceneStepManager.GetCurrentSceneType());
		Assert.Equal(new Vector3(5, 0, 0), mainCamera.transform.position);
		Assert.False(scene.saladFinalUtensil.collider.enabled);
	}

	[Fact]
	public void GradualTransitionStartsTheSceneWhenTheCameraArrives()
	{
		SaladScene scene = NewSaladScene(new Vector3(5, 0, 0));
		Engine.Step();

		SceneStepManager.GoToScene(SceneType.FinalScene, TransitionType.Gradually);
		Engine.Run(0.5f);

		float x = mainCamera.transform.position.x;
		Assert.True(x > 0f && x < 5f);
		Assert.True(scene.saladFinalUtensil.collider.enabled);

		Engine.Run(0.6f);

		Assert.Equal(new Vector3(5, 0, 0), mainCamera.transform.position);
		Assert.False(scene.saladFinalUtensil.collider.enabled);
	}

	[Fact]
	public void SceneOfAnUnloadedLevelIsAskedOfTheLoader()
	{
		NewSaladScene(Vector3.zero);
		WokScene wokScene = new GameObject("wokscene").AddComponent<WokScene>();
		wokScene.sceneType = SceneType.WokScene;
		Engine.Step();

		SceneStepManager.GoToScene(SceneType.FinalScene);
		// The wok step goes straight on to the fridge, whose level is not loaded.
		SceneStepManager.GoToScene(SceneType.WokScene);

		Assert.Equal(SceneType.FridgeScene, AsianKitchenLoader.nextSceneType);
		Assert.Equal("fridgelevel", Loader.GetLoadingScene());
		Assert.Equal(SceneType.WokScene, SceneStepManager.GetCurrentSceneType());
		Assert.Equal(SceneType.FinalScene, SceneStepManager.GetPreviousSceneType());
	}
}
