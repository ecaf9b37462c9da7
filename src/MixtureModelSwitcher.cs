/*
 * Switches which state model of a mixture is shown. It deactivates each direct child of the
 * mixture, then finds the child named for the requested state, activates it and returns its
 * IMixtureStateModel, which the caller keeps as the active model. The flat and flat-cut states
 * share the "mixtureFlat" child.
 */
using UnityEngine;

public class MixtureModelSwitcher {

	private static MixtureIngredient mixtureIngredient;

	public static IMixtureStateModel SwitchMixtureModel(MixtureIngredient mixture, MixtureState mixtureState)
	{
		DesactivateAllStateModel(mixture);
		
		switch( mixtureState)
		{
			case MixtureState.MixtureBall:
				return ChangeMixtureToBall(mixture);
			case MixtureState.MixtureBlender:
				return ChangeMixtureToBlender(mixture);
			case MixtureState.MixtureFlat:
				return ChangeMixtureToFlat(mixture);
			case MixtureState.MixtureFlatAnimated:
				return ChangeMixtureToFlatAnimated(mixture);
			case MixtureState.MixtureFlatCut:
				return ChangeMixtureToFlatCut(mixture);
			case MixtureState.MixturePot:
				return ChangeMixtureToPot(mixture);	
			case MixtureState.MixtureWok:
				return ChangeMixtureToWok(mixture);							
			
		}
		
		// Reached only for a state with no case. With each direct child just deactivated, this
		// finds only a model on the mixture's own object, or returns null.
		return mixture.GetComponentInChildren <IMixtureStateModel>();
	}
	
	private static IMixtureStateModel ChangeMixtureToBall (MixtureIngredient mixture)
	{	
		// FindChild also finds the child that was just deactivated; if no child has that name it
		// returns null and the GetComponent call throws.
		IMixtureStateModel mixtureStateModel = mixture.transform.FindChild("mixtureBall").GetComponent<IMixtureStateModel>();			
		mixtureStateModel.gameObject.SetActive(true);

		return mixtureStateModel;
	}
	
	private static IMixtureStateModel ChangeMixtureToBlender (MixtureIngredient mixture)
	{			
		IMixtureStateModel mixtureStateModel = mixture.transform.FindChild("mixtureBlender").GetComponent<IMixtureStateModel>();			
		mixtureStateModel.gameObject.SetActive(true);

		return mixtureStateModel;
	}
	
	private static IMixtureStateModel ChangeMixtureToFlat (MixtureIngredient mixture)
	{
		IMixtureStateModel mixtureStateModel = mixture.transform.FindChild("mixtureFlat").GetComponent<IMixtureStateModel>();	
		mixtureStateModel.gameObject.SetActive(true);

		return mixtureStateModel;			
	}
	
	private static IMixtureStateModel ChangeMixtureToFlatAnimated (MixtureIngredient mixture)
	{			
		IMixtureStateModel mixtureStateModel = mixture.transform.FindChild("mixtureFlatAnimated").GetComponent<IMixtureStateModel>();			
		mixtureStateModel.gameObject.SetActive(true);

		return mixtureStateModel;	
	}
	
	private static IMixtureStateModel ChangeMixtureToFlatCut (MixtureIngredient mixture)
	{
		IMixtureStateModel mixtureStateModel = mixture.transform.FindChild("mixtureFlat").GetComponent<IMixtureStateModel>();	
		mixtureStateModel.gameObject.SetActive(true);

		return mixtureStateModel;			
	}
	
	private static IMixtureStateModel ChangeMixtureToPot (MixtureIngredient mixture)
	{
		IMixtureStateModel mixtureStateModel = mixture.transform.FindChild("mixturePot").GetComponent<IMixtureStateModel>();		
		mixtureStateModel.gameObject.SetActive(true);

		return mixtureStateModel;
	}
	
	private static IMixtureStateModel ChangeMixtureToWok (MixtureIngredient mixture)
	{	
		IMixtureStateModel mixtureStateModel = mixture.transform.FindChild("mixtureWok").GetComponent<IMixtureStateModel>();		
		mixtureStateModel.gameObject.SetActive(true);

		return mixtureStateModel;
	}	
	
	private static void DesactivateAllStateModel (MixtureIngredient mixture)
	{
		// Lists the mixture itself and its active descendants; children that are already inactive
		// are skipped, which changes nothing.
		Transform[] childs = mixture.GetComponentsInChildren<Transform>();
		foreach(Transform child in childs)
		{
			// Only direct children are switched off, so "mixtureBall" is switched off but not the
			// objects under it, which are hidden with it. The root is excluded, so the mixture
			// itself stays active.
			if (IsDirectChildOf(mixture.transform, child))
			{
				child.gameObject.SetActive(false);
			}
		}
	}
	
	private static bool IsDirectChildOf (Transform parent, Transform aTransform)
	{
		return aTransform != parent && aTransform.parent == parent;
	}
}
