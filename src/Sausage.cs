/*
 * Moves a sausage onto the plate.
 */
using UnityEngine;

public class Sausage : MeatTypeIngredient {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Unparents the sausage and calls AdaptIngredientBasedOnFilter with fitInSpace before forcing
	/// the scale to 5.9. Each child renderer's collider is then made solid with a gravity
	/// Rigidbody, adding one where missing.
	/// </summary>
	public override void PrepareIngredientInPlate(FitInSpace fitInSpace)
	{
		transform.parent = null;
		AdaptIngredientBasedOnFilter(fitInSpace);
		transform.localScale = new Vector3(5.9f,5.9f,5.9f);
		
		
		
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
