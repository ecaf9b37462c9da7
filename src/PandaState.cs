/// <summary>
/// Five states with None first, so an unset field defaults to None.
/// </summary>
public enum PandaState
{
	None,
	InEatingScene,
	InKitchen,
	WithContainer,
	ServeDish
}
