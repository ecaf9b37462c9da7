/// <summary>
/// Maps an egg's current state to its state after entering or leaving a utensil or final scene;
/// the egg's counterpart of MixtureStateMachine. Places and states without a rule keep the state.
/// Raw egg is cracked where it cooks (blender, pan, oven, wok, soup) and boiled in its shell in the
/// pot; the transient forms (in the blender, in the shell, frying) settle when it leaves.
/// </summary>
public class EggStateMachine
{
	public static EggState GetNewEggStateEnteringUtensil(Utensil utensil, EggState currentEggState)
	{
		if (utensil is MixerUtensil)
		{
			return GetEggStateEnteringMixer(currentEggState);
		}
		else if (utensil is BoilingPotUtensil)
		{
			return currentEggState == EggState.Raw ? EggState.BoiledWithShell : currentEggState;
		}
		else if (utensil is FryingPanUtensil || utensil is OvenUtensil)
		{
			return currentEggState == EggState.Raw ? EggState.SunnyAnimated : currentEggState;
		}
		// The cutting board takes the egg as it is (raw and whisked eggs are not allowed on it).
		return currentEggState;
	}

	public static EggState GetNewEggStateLeavingUtensil(Utensil utensil, EggState currentEggState)
	{
		if (utensil is MixerUtensil)
		{
			// Blended egg comes out whisked.
			if (currentEggState == EggState.BlenderAnimated || currentEggState == EggState.BlenderJuiceAnimated)
			{
				return EggState.OmeletteJuice;
			}
		}
		else if (utensil is BoilingPotUtensil)
		{
			// A boiled egg is shelled on its way to the plate.
			if (currentEggState == EggState.BoiledWithShell)
			{
				return EggState.BoiledWithoutShell;
			}
		}
		else if (utensil is FryingPanUtensil || utensil is OvenUtensil)
		{
			return GetEggStateLeavingCooking(currentEggState);
		}
		return currentEggState;
	}

	public static EggState GetNewEggStateEnteringFinalScene(FinalUtensil finalScene, EggState currentEggState)
	{
		if (finalScene is WokFinalUtensil)
		{
			// Whisked egg stays juice here; it turns to omelette when the wok heats it.
			return currentEggState == EggState.Raw ? EggState.SunnyAnimated : currentEggState;
		}
		else if (finalScene is SoupFinalUtensil)
		{
			return currentEggState == EggState.Raw ? EggState.BoiledWithoutShell : currentEggState;
		}
		return currentEggState;
	}

	public static EggState GetNewEggStateLeavingFinalScene(FinalUtensil finalScene, EggState currentEggState)
	{
		return GetEggStateLeavingCooking(currentEggState);
	}

	static EggState GetEggStateEnteringMixer(EggState currentEggState)
	{
		switch (currentEggState)
		{
			case EggState.Raw:
				return EggState.BlenderAnimated;
			case EggState.OmeletteJuice:
				return EggState.BlenderJuiceAnimated;
			case EggState.Omelette:
				// The blades need the pieces free.
				return EggState.DetachedOmelette;
			default:
				return currentEggState;
		}
	}

	static EggState GetEggStateLeavingCooking(EggState currentEggState)
	{
		return currentEggState == EggState.SunnyAnimated ? EggState.Sunny : currentEggState;
	}
}
