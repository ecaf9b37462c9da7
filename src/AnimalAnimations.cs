/*
 * Holds animation clip names as string constants, so callers refer to clips by field instead of by
 * literal text.
 */
using UnityEngine;

public class AnimalAnimations : MonoBehaviour
{
	/// <summary>
	/// Each value must match its clip name character for character, spaces and case included.
	/// </summary>
	public const string bad = "Doesn't taste good";
	/// <summary>
	/// bite and eat hold the same text, so both select the same clip.
	/// </summary>
	public const string bite = "Eat";
	public const string burp = "Burp";
	public const string curious = "Curious";
	public const string eat = "Eat";
	public const string hungry = "Hungry";
	public const string hungryIn = "Hungry_in";
	public const string hungryOut = "Hungry_out";
	public const string idle = "Standidle";
	public const string interaction = "Interaction";
	public const string no = "It is not ok";
	public const string nod = "It is ok_tiny";
	public const string pay = "Pay";
	public const string refuse = "Refuse to eat_loop";
	public const string refuseIn = "Refuse to eat_start";
	public const string refuseOut = "Refuse to eat_end";
	public const string satisfied = "Satisfied";
	public const string sit = "Sit";
	public const string sitting = "Default while sitting";
	public const string sittingIdle1 = "Sit_random01";
	public const string sittingIdle2 = "Sit_random02";
	public const string sneeze = "Sneeze";
	public const string spicy = "Spicy";
	public const string standUp = "Stand up";
	public const string superYummy = "Super yummy";
	public const string walk = "Walk";
	public const string want = "It is ok";
}
