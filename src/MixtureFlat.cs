/*
 * Lays the flat mixture model on a plate, scaling the parent ingredient and giving each child
 * renderer gravity-driven physics.
 */
using UnityEngine;

public class MixtureFlat : IMixtureStateModel
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public override void PrepareIngredientInPlate ()
	{
		IngredientBase ingredientBase = this.transform.parent.GetComponent<IngredientBase>();

		Transform parent = ingredientBase.transform.parent;
		// Detaching first makes localScale equal the world scale sizeInPlate, and reparenting
		// afterwards keeps that world size.
		ingredientBase.transform.parent = null;
		ingredientBase.transform.localScale = this.sizeInPlate;
		if( parent != null)
		{
			ingredientBase.transform.parent = parent;
		}
		
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach(Renderer renderer in renderers)
		{
			renderer.collider.isTrigger = false;
			Rigidbody rigidbody = renderer.rigidbody;
			if ( rigidbody == null)
			{
				rigidbody = renderer.gameObject.AddComponent<Rigidbody>();
			}
			rigidbody.useGravity = true;
		}
	}
}
