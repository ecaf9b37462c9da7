/// <summary>
/// Four button kinds; Back comes first, so an unset field defaults to Back.
/// </summary>
public enum UIButtonType
{
	Back,
	Done,
	Home,
	LeftDone
}
