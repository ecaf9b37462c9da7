/// <summary>
/// How the main camera reaches the start camera of the scene being entered.
/// </summary>
public enum TransitionType
{
	Directly,
	Gradually
}
