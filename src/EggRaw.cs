/*
 * Raw egg state: it refuses cutting boards and salad final scenes, logs each final scene check,
 * and ignores the cooked level.
 */
using UnityEngine;

public class EggRaw : IEggStateModel
{
	public override bool AllowToUseUtensil (Utensil utensil)
	{
		if(utensil is CuttingBoardUtensil)
		{
			return false;
		}
		return true;
	}

	public override bool AllowToUseFinalScene (FinalUtensil finalScene)
	{
		Debug.Log("Check can be in salad");
		if(finalScene is SaladFinalUtensil)
		{
			return false;
		}
		return true;
	}

	public override void SetCookedLevel (float friedLevel)
	{
	}
}
