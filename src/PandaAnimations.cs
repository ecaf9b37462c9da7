/*
 * Clip names for the panda model. Each string must match a clip in the model's Animation
 * component. It must also match the GameObject name of a child AudioSource, compared without
 * regard to case, for Panda.PlaySound to find a sound. Some strings differ from their field names:
 * surprised is "surprise" and putDishOnTheTable is "hand_in_dish". Use the constant rather than
 * writing the string by hand.
 */
using UnityEngine;

public class PandaAnimations : MonoBehaviour
{
	public const string cookingIdle = "cooking_idle";
	public const string cookingPoking = "cooking_poking";
	public const string cookingPutIngredient = "cooking_put_ingredient";
	public const string cookingSmell = "cooking_smell";
	public const string cookingSmile = "cooking_smile";
	public const string cookingTakeOutTray = "cooking_takeOutTray";
	public const string cookingTouch = "cooking_touch";
	public const string gentleHi = "gentle_hi";
	public const string happy = "happy";
	public const string idle = "idle";
	public const string idleBasket = "idle_basket";
	public const string idleRandom1 = "idle_random01";
	public const string idleRandom2 = "idle_random02";
	public const string look = "look";
	public const string no = "no";
	public const string proud = "proud";
	public const string putDishOnTheTable = "hand_in_dish";
	public const string putIngredient = "put_ingredient";
	public const string serve = "serve";
	public const string sneeze = "sneeze";
	public const string surprised = "surprise";
	public const string surprisedAndDisappointed = "surprise_and_disappointed";
	public const string titter = "titter";
	public const string touch = "touch";
	public const string walk = "walk";
	public const string walkBasket = "walk_basket";
	public const string walkLadder = "walk_ladder";
	public const string wave = "wave";
	public const string bye = "bye";
	public const string hello = "hello";
	public const string tickle = "tickle";
	public const string fireworksReaction = "fireworks_exploding_reaction";
}
