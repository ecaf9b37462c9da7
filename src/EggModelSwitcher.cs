/*
 * Switches which state model of an egg is shown. SwitchEggModel first resets the egg's grating and
 * cutting permissions and returns if the egg already reports the target state. Otherwise it hides
 * every active direct child of the egg, then activates the child model for the new state by name
 * and adjusts the permissions for some states. A state with no case leaves all models hidden.
 */
using UnityEngine;

public class EggModelSwitcher
{
	private static Egg egg;
	
	public static void SwitchEggModel(Egg egg, EggState eggState)
	{
		// These defaults apply even when the state is unchanged and the method returns early.
		egg.SetAllowGratted(false);
		egg.SetAllowCut(true);
		
		if(egg.GetEggState() == eggState)
		{
			return;
		}
		
		// Because the direct children are hidden first, only the model chosen below is left
		// visible among them, while deeper descendants keep their own active flags.
		DesactivateAllStateModel(egg);
		
		switch(eggState)
		{
			case EggState.Raw:
				ChangeEggToRaw(egg);
				break;
			case EggState.BoiledWithShell:
				ChangeEggToBoiledWithShell(egg);
				break;
			case EggState.BoiledWithoutShell:
				ChangeEggToBoiledWithoutShell(egg);
				break;
			case EggState.OmeletteJuice:
				ChangeEggToOmeletteJuice(egg);
				break;
			case EggState.Omelette:	
				ChangeEggToOmelette(egg);
				break;
			case EggState.DetachedOmelette:
				ChangeEggToDetachedOmelette(egg);
				break;
			case EggState.Sunny:
				ChangeEggToSunny(egg);
				break;
			case EggState.SunnyAnimated:
				ChangeEggToSunnyAnimated(egg);
				break;
			case EggState.EggCookedMixture:
				ChangeEggToEggCookedMixture(egg);
				break;
			case EggState.BlenderAnimated:
				ChangeEggToEggBlenderAnimated(egg);
				break;
			case EggState.BlenderJuiceAnimated:
				ChangeEggToBlenderJuiceAnimated(egg);
				break;	
		}
	}
	
	private static void ChangeEggToRaw(Egg egg)
	{
		egg.transform.FindChild("3dmodelraw").gameObject.SetActive(true);
		egg.SetAllowCut(false);
	}
	
	private static void ChangeEggToBoiledWithShell(Egg egg)
	{
		// This state reuses the raw model and differs from raw only by allowing grating.
		egg.transform.FindChild("3dmodelraw").gameObject.SetActive(true);
		egg.SetAllowGratted(true);
	}
	
	private static void ChangeEggToBoiledWithoutShell(Egg egg)
	{
		egg.transform.FindChild("3dmodelboiledwithoutshell").gameObject.SetActive(true);
		egg.SetAllowGratted(true);
	}
	
	private static void ChangeEggToOmeletteJuice(Egg egg)
	{
		egg.transform.FindChild("3dmodelomelettejuice").gameObject.SetActive(true);
		egg.SetAllowCut(false);
	}

	private static void ChangeEggToOmelette(Egg egg)
	{
		egg.transform.FindChild("3dmodelomelette").gameObject.SetActive(true);
		egg.SetAllowGratted(false);
		
	}
	
	private static void ChangeEggToDetachedOmelette(Egg egg)
	{
		Transform omelette = egg.transform.FindChild("3dmodelomelette");
		
		// The detached omelette is the omelette model with its pieces detached; if that child is
		// missing, nothing is shown.
		if(omelette != null)
		{
			omelette.gameObject.SetActive(true);
			omelette.GetComponent<EggOmelette>().DetachEggPieces();
		}
	}
		
	private static void ChangeEggToSunny(Egg egg)
	{
		egg.transform.FindChild("3dmodelsunny").gameObject.SetActive(true);		
	}
	
	private static void ChangeEggToSunnyAnimated(Egg egg)
	{
		egg.transform.FindChild("3dmodelsunnyanimated").gameObject.SetActive(true);	
	}
	
	private static void ChangeEggToEggCookedMixture(Egg egg)
	{
		egg.transform.FindChild("3dmodelcookedmixture").gameObject.SetActive(true);
	}
	
	private static void ChangeEggToEggBlenderAnimated(Egg egg)
	{
		egg.transform.FindChild("3dmodelblenderanimated").gameObject.SetActive(true);
	}

	private static void ChangeEggToBlenderJuiceAnimated(Egg egg)
	{
		egg.transform.FindChild("3dmodelblenderomelettejuice").gameObject.SetActive(true);
	}
	
	private static void DesactivateAllStateModel(Egg egg)
	{
		// Without the include-inactive flag, this returns only active transforms, so models that
		// are already hidden are skipped.
		Transform[] stateModels = egg.GetComponentsInChildren<Transform>();
		
		foreach(Transform model in stateModels)
		{
			
			if(IsDirectChildOf(egg.transform, model))
			{
				model.gameObject.SetActive(false);
			}
		}
	}
	
	private static bool IsDirectChildOf(Transform parent, Transform aTransform)
	{
		// True only for immediate children, and it excludes the egg itself, which
		// GetComponentsInChildren also returns.
		return aTransform != parent && aTransform.parent == parent;
		
	}
}
