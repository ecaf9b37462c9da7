/*
 * Moves a pineapple onto the plate. It unparents it, scales it to 6, and makes each child
 * renderer's collider solid with a gravity Rigidbody, adding one where missing.
 */
using UnityEngine;

public class Pineapple : IngredientBase {

	public override void PrepareIngredientInPlate (FitInSpace fitInSpace)
	{
		transform.parent = null;
		
		
		transform.localScale = new Vector3(6f,6f,6);
		
		
		
		
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		
		
		foreach(Renderer childRenderer in renderers)
		{
			
			childRenderer.collider.isTrigger=false;
			
			Rigidbody rigidbody = childRenderer.rigidbody;
			if(rigidbody == null)
			{
				rigidbody = (Rigidbody)childRenderer.gameObject.AddComponent(typeof(Rigidbody));
			}
			
			rigidbody.useGravity = true;
		}
	}
}
