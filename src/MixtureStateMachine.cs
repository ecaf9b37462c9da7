/*
 * Decides the mixture display state when an ingredient enters a utensil or a final scene. It picks
 * a per-destination rule by checking the runtime type. In every rule MixtureFlatCut stays
 * MixtureFlatCut. Any other state is replaced by the destination's state: mixer gives
 * MixtureBlender, boiling pot MixturePot, and cutting board, oven and frying pan
 * MixtureFlatAnimated. Types not listed return the current state unchanged.
 */
using UnityEngine;

public class MixtureStateMachine  {

	/// <summary>
	/// The type checks run in the order shown, and the first match wins.
	/// </summary>
	public static MixtureState GetNewMixtureStateEnteringUtensil(Utensil utensil,MixtureState currentMixtureState)
	{
		if(utensil is MixerUtensil )
		{
			return GetMixtureStateEnteringMixer(currentMixtureState);
		}
		else if(utensil is BoilingPotUtensil)
		{
			return GetMixtureStateEnteringCookingPot(currentMixtureState);
		}
		else if(utensil is CuttingBoardUtensil)
		{
			return GetMixtureStateEnteringCuttingBoard(currentMixtureState);
		}
		else if(utensil is OvenUtensil)
		{
			return GetMixtureStateEnteringOven(currentMixtureState);
		}
		else if(utensil is FryingPanUtensil)
		{

			return GetMixtureStateEnteringFryingPan(currentMixtureState);
		}
		else
		{
			return currentMixtureState;
		}
	}


	/// <summary>
	/// A soup final scene reuses the boiling-pot rule, so a non-flat-cut mixture becomes
	/// MixturePot. Wok gives MixtureWok and salad MixtureBall.
	/// </summary>
	public static MixtureState GetNewMixtureStateEnteringFinalScene(FinalUtensil finalScene,MixtureState currentMixtureState)
	{
		if(finalScene is SoupFinalUtensil)
			return GetMixtureStateEnteringCookingPot(currentMixtureState);
		else if(finalScene is WokFinalUtensil)
			return GetMixtureStateEnteringWokFinalScene(currentMixtureState);
		else if (finalScene is SaladFinalUtensil)
			return GetMixtureStateEnteringSaladFinalScene(currentMixtureState);
		else
			return currentMixtureState; 
	}
	
	static MixtureState GetMixtureStateEnteringMixer(MixtureState currentMixtureState)
	{
		if(currentMixtureState == MixtureState.MixtureFlatCut)
			return MixtureState.MixtureFlatCut;
		else
			return MixtureState.MixtureBlender;
	}
	static MixtureState GetMixtureStateEnteringCookingPot(MixtureState currentMixtureState)
	{
		if(currentMixtureState == MixtureState.MixtureFlatCut)
			return MixtureState.MixtureFlatCut;
		else 
			return MixtureState.MixturePot;
	}
	
	static MixtureState GetMixtureStateEnteringCuttingBoard(MixtureState currentMixtureState)
	{
		if(currentMixtureState == MixtureState.MixtureFlatCut)
			return MixtureState.MixtureFlatCut;
		else
			return MixtureState.MixtureFlatAnimated;
	}
	
	static MixtureState GetMixtureStateEnteringOven(MixtureState currentMixtureState)
	{
		if(currentMixtureState == MixtureState.MixtureFlatCut)
			return MixtureState.MixtureFlatCut;
		else 
			return MixtureState.MixtureFlatAnimated;
	}
	static MixtureState GetMixtureStateEnteringFryingPan(MixtureState currentMixtureState)
	{
		if(currentMixtureState == MixtureState.MixtureFlatCut)
			return MixtureState.MixtureFlatCut;
		else
			return MixtureState.MixtureFlatAnimated;
	}
	static MixtureState GetMixtureStateEnteringWokFinalScene(MixtureState currentMixtureState)
	{
		if(currentMixtureState == MixtureState.MixtureFlatCut)
			return MixtureState.MixtureFlatCut;
		else
			return MixtureState.MixtureWok;
	}

	static MixtureState GetMixtureStateEnteringSaladFinalScene (MixtureState currentMixtureState)
	{
		if (currentMixtureState == MixtureState.MixtureFlatCut)
			return MixtureState.MixtureFlatCut;
		else 
			return MixtureState.MixtureBall;
	}

	/// <summary>
	/// Follows the same rule as the salad scene, mapping any non-flat-cut state to MixtureBall.
	/// </summary>
	static MixtureState GetMixtureStateEnteringPastaFinalScene(MixtureState currentMixtureState)
	{
		if(currentMixtureState == MixtureState.MixtureFlatCut)
			return MixtureState.MixtureFlatCut;
		else
			return MixtureState.MixtureBall;	
	}
}
