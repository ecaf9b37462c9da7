/*
 * Moves a pumpkin onto the plate. It unparents it, scales it to 4.5, and makes each child
 * renderer's collider solid with a gravity Rigidbody, adding one where missing.
 */
using UnityEngine;

public class Pumpkin : IngredientBase {


	public override void PrepareIngredientInPlate (FitInSpace fitInSpace)
	{
		transform.parent = null;
		
		
		
		transform.localScale = new Vector3(4.5f,4.5f,4.5f);
		
		
		
		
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
