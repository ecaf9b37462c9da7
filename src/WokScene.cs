/*
 * This is a pass-through step: starting this scene moves straight on to the fridge scene with a
 * direct transition.
 */
using UnityEngine;

public class WokScene : AsianKitchenScene
{	
	public WokScene()
	{
	}
	
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public override  void  InitializeScene ()
	{	
	}
	
	public override void StartScene()
	{
		SceneStepManager.GoToScene(SceneType.FridgeScene, TransitionType.Directly);
	}
}
