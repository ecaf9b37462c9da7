/// <summary>
/// How a guest reacts to a condiment after eating.
/// </summary>
public enum EatingReactionType
{
	none,
	hot,
	sneeze
}
