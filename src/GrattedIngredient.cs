using UnityEngine;

/// <summary>
/// Ingredient that is already grated and cannot be cut or grated again.
/// </summary>
public class GrattedIngredient : IngredientBase {

	/// <summary>
	/// The size after processed on table.
	/// </summary>
	public Vector3 sizeAfterProcessedOnTable;

	// Use this for initialization
	void Start () {
		SetAllowCut(false);
		SetAllowGratted(false);
		SetIsGratted(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override void PrepareIngredientInPlate (FitInSpace fitInSpace)
	{
		// dont't fitInSpace because don't know the size because it has no renderer
		ResetIngredientComponents();
		// Physics moves to the child renderers, so the parent collider is turned off.
		collider.enabled = false;
		transform.parent = null;
		transform.localScale = sizeAfterProcessedOnTable;

		// add rigidbody to render
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach(Renderer renderer in renderers)
		{
			// Assumes every child renderer has a collider; one without it throws here.
			renderer.collider.isTrigger = false;
			Rigidbody rigidBody = renderer.rigidbody;
			if(rigidBody == null)
			{
				rigidBody = renderer.gameObject.AddComponent<Rigidbody>();
			}
			rigidBody.useGravity = true;
		}
	}
}
