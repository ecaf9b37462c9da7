using UnityEngine;

/// <summary>
/// Static entry points that Egg calls in each utensil: the egg's root is set up here where the step
/// needs it, and the pieces are handled by the active state model (IEggStateModel). The frying,
/// baking and mixing models set up the root themselves.
/// </summary>
public class EggBehaviorInUtensil
{
	/// <summary>
	/// The active model is looked up each time, so it is right straight after a model switch.
	/// </summary>
	static IEggStateModel Model(Egg egg)
	{
		return egg.GetComponentInChildren<IEggStateModel>();
	}

	/// <summary>
	/// Kept in 0..1 on the egg; the model decides how the level shows. Whisked egg heated through
	/// (in the pan, the oven or the wok) sets into an omelette.
	/// </summary>
	public static void SetCookedLevel(Egg egg, float friedLevel)
	{
		egg.cookedLevel = Mathf.Clamp01(friedLevel);
		IEggStateModel model = Model(egg);
		if (model != null)
		{
			model.SetCookedLevel(egg.cookedLevel);
		}
		if (egg.cookedLevel >= 1f && egg.GetEggState() == EggState.OmeletteJuice && egg.eggStateModel is EggOmeletteJuice)
		{
			egg.SwitchToScramble();
		}
	}

	public static void ConcentratePiecesInOnePoint(Egg egg)
	{
		Model(egg).ConcentratePiecesInOnePoint();
	}

	public static void PrepareIngredientForTheBoard(Egg egg)
	{
		IEggStateModel model = Model(egg);
		egg.transform.parent = null;
		egg.transform.localScale = model.sizeInCuttingBoard;
		egg.GetComponent<Drag3d>().enabled = false;
		egg.collider.enabled = false;
		model.PrepareIngredientForTheBoard();
	}

	public static void PrepareSliceableIngredient(Egg egg)
	{
		Model(egg).PrepareSliceableIngredient();
	}

	public static void PrepareFriedIngredient(Egg egg)
	{
		Model(egg).PrepareFriedIngredient();
	}

	public static void PrepareBakeIngredient(Egg egg)
	{
		Model(egg).PrepareBakeIngredient();
	}

	public static void PrepareMixIngredient(Egg egg)
	{
		Model(egg).PrepareMixIngredient();
	}

	public static void StopPhysicForMixIngredient(Egg egg)
	{
		Model(egg).StopPhysicForMixIngredient();
	}

	/// <summary>
	/// As for a mixture, the drag stays on in the pot.
	/// </summary>
	public static void PrepareBoiledIngredient(Egg egg)
	{
		IEggStateModel model = Model(egg);
		egg.transform.parent = null;
		egg.transform.localScale = model.sizeInPot;
		egg.collider.enabled = false;
		model.PrepareBoiledIngredient();
	}

	public static void ActivateBoilingPhysic(Egg egg)
	{
		Model(egg).ActivateBoilingPhysic();
	}

	public static void DectivateBoilingPhysic(Egg egg)
	{
		Model(egg).DeactivateBoilingPhysic();
	}

	public static void UpdateBoilingMove(Egg egg, float boilingMagnitude)
	{
		Model(egg).UpdateBoilingMove(boilingMagnitude);
	}

	public static void LimitBoilingMoves(Egg egg, float limitY)
	{
		Model(egg).LimitBoilingMoves(limitY);
	}
}
