/// <summary>
/// Form of an egg; EggModelSwitcher shows one child model for each. An egg starts Raw.
/// </summary>
public enum EggState
{
	Raw,
	BoiledWithShell,
	BoiledWithoutShell,
	OmeletteJuice,
	Omelette,
	DetachedOmelette,
	Sunny,
	SunnyAnimated,
	EggCookedMixture,
	BlenderAnimated,
	BlenderJuiceAnimated
}
