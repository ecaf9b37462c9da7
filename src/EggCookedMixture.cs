/*
 * Rebuilds the cooked mixture: it deletes the descendants other than the template child, then
 * clones that template as a new child named mixture.
 */
using UnityEngine;

public class EggCookedMixture : IEggStateModel
{
	public void RegenerateMixture()
	{
		DeleteMixturePieces ();
		Transform childTransform = transform.FindChild("3dmodelOriginalMixedModel");
		// The template is active only while it is cloned, so the copy starts active.
		childTransform.gameObject.SetActive(true);
		GameObject mixture = Object.Instantiate(childTransform.gameObject,childTransform.position, childTransform.rotation) as GameObject;
		mixture.transform.parent = transform;
		mixture.name = "mixture";
		childTransform.gameObject.SetActive(false);
	}

	public void DeleteMixturePieces ()
	{
		Component[] pieces = GetComponentsInChildren(typeof(Transform), true); 	
		foreach(Component piece in pieces)
		{
			// A piece can already read as null if its parent was destroyed earlier in the loop.
			if(piece != null && piece.gameObject != gameObject && piece.gameObject.name!="3dmodelOriginalMixedModel")
			{
				DestroyImmediate (piece.gameObject);
			}
		}
	}
}
