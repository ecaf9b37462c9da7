using UnityEngine;

/// <summary>
/// Static entry points that Egg calls in a final utensil (soup pot, wok, salad bowl, plate): the
/// root is set up here and the pieces are handled by the active state model; where the egg does
/// just what a standard ingredient does, StandardBehaviorInFinalUtensil is used.
/// </summary>
public class EggBehaviorInFinalUtensil
{
	static IEggStateModel Model(Egg egg)
	{
		return egg.GetComponentInChildren<IEggStateModel>();
	}

	/// <summary>
	/// The model detaches and scales the egg to sizeInFinalPot itself.
	/// </summary>
	public static void PrepareSoupBoiledIngredient(Egg egg)
	{
		egg.collider.enabled = false;
		Model(egg).PrepareSoupBoiledIngredient();
	}

	public static void ResetIngredientPhysicInPot(Egg egg)
	{
		Model(egg).ResetIngredientPhysicInPot();
	}

	public static void PutIngredientInTheWok(Egg egg)
	{
		IEggStateModel model = Model(egg);
		egg.GetComponent<Drag3d>().enabled = false;
		egg.collider.enabled = false;
		egg.transform.parent = null;
		egg.transform.localScale = model.sizeInWok;
		egg.gameObject.AddComponent<IngredientInWokControl>();
		model.PutIngredientInTheWok();
	}

	public static void PutIngredientInWokDish(Egg egg, DishBase wokDish)
	{
		Model(egg).PutIngredientInWokDish(wokDish);
	}

	public static void WokSimulateCook(Egg egg)
	{
		Model(egg).WokSimulateCook();
	}

	public static void PutIngredientInSaladBowl(Egg egg)
	{
		StandardBehaviorInFinalUtensil.PutIngredientInSaladBowl(egg);
		egg.transform.localScale = Model(egg).sizeInSaladBowl;
	}

	public static void PrepareSaladPhysic(Egg egg)
	{
		StandardBehaviorInFinalUtensil.PrepareSaladPhysic(egg);
	}

	/// <summary>
	/// A mixed egg shows the cooked mixture model, with fresh mixture pieces.
	/// </summary>
	public static void SwitchToMixedModel(Egg egg)
	{
		EggModelSwitcher.SwitchEggModel(egg, EggState.EggCookedMixture);
		egg.GetComponentInChildren<EggCookedMixture>().RegenerateMixture();
		egg.SetIsMixed(true);
	}

	public static void PrepareIngredientInPlate(Egg egg, FitInSpace fitInSpace)
	{
		egg.transform.parent = null;
		if (fitInSpace != null)
		{
			egg.AdaptIngredientBasedOnFilter(fitInSpace);
		}
		Model(egg).PrepareIngredientInPlate();
	}

	/// <summary>
	/// The root moves and the pieces stay where they are in the world.
	/// </summary>
	public static void SetParentPositionOnly(Egg egg, Vector3 newPosition)
	{
		Vector3 delta = newPosition - egg.transform.position;
		egg.transform.position = newPosition;
		Model(egg).SetParentPositionOnly(delta);
	}

	public static void ControlFallingDirection(Egg egg)
	{
		Model(egg).ControlFallingDirection();
	}
}
