/// <summary>
/// Steps of the game. Start comes first so that AsianKitchenLoader.nextSceneType, left at its
/// default, names the intro. A category's scene is named after it (Soup -> SoupScene) for
/// EatingTableScene.ChooseCategory.
/// </summary>
public enum SceneType
{
	Start,
	EatingScene,
	EatingTableScene,
	FridgeScene,
	CookingScene,
	CuttingBoardScene,
	FryingPanScene,
	MixerScene,
	OvenScene,
	CookingPotScene,
	FinalScene,
	SoupScene,
	SteamerScene,
	WokScene,
	SushiScene,
	SaladScene,
	None,
	Undefined
}
