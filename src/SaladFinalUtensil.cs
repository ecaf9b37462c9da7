/*
 * Runs the salad bowl's final scene. AddIngredient collects each dropped ingredient, places it at
 * the fall-down point, prepares its salad physics and turns on a short falling correction applied
 * in LateUpdate. FinalSceneStart starts each collected ingredient's vinegar change, enables the
 * spoon and wires the vinegar condiment. FinalUtensilDone moves every collected ingredient into
 * the child dish at a third of its scale. VinegarBehaviour is given this same list object, so
 * ingredients added later are visible to it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaladFinalUtensil : FinalUtensil
{
	/// <summary>
	/// Nothing in this class removes entries, so every ingredient added during the scene is moved
	/// to the dish in FinalUtensilDone.
	/// </summary>
	private List<IngredientBase> ingredientsInSaladBowl;
	public float duration;
	private Camera condimentCamera;
	private Condiments condiments;
	private bool hasIngredientIn;
	
	private bool ingredientFallingIn;
	private IngredientBase ingredientInUse; 
	
	// Use this for initialization
	void Start ()
	{
		ingredientsInSaladBowl = new List<IngredientBase> ();
		condiments = GetComponentInChildren<Condiments> ();
		ingredientFallingIn = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// LateUpdate runs after every Update of the frame, so the falling correction is applied each
	/// frame until DisableFallingIn clears the flag.
	/// </summary>
	void LateUpdate ()
	{
		if (ingredientFallingIn && ingredientInUse != null) {
			ingredientInUse.ControlFallingDirection ();
		}
	}

	override public void FinalSceneStart ()
	{
		// The collider stays off while the scene plays; FinalScenePaused turns it back on.
		DesactivateCollider ();
		InitialIngredientAndPieces ();
		EnableSimulateSpoon (true);
		InitializeCondiments ();
		
	}

	override public void FinalScenePaused ()
	{
		ActivateCollider ();
		EnableSimulateSpoon (false);
	}

	override public void FinalUtensilDone ()
	{
		PutIngredientInDish ();

		EnableSimulateSpoon (false);
	}

	override public Transform GetCameraPoint ()
	{
		return transform.FindChild ("saladSceneCamera");
	}

	override public void AddIngredient (IngredientBase anIngredient)
	{
		hasIngredientIn = true;
		// Only the latest ingredient gets the falling correction, so an earlier one that is still
		// falling loses it.
		ingredientInUse = anIngredient;
		ingredientsInSaladBowl.Add (anIngredient);
		
		PutIngredientAndPiecesOnBowl (anIngredient);
			
		AddComponentsForIngredientAndPieces (anIngredient);

		// The falling correction stops one second after the latest drop whether or not the
		// ingredient has landed.
		CancelInvoke("DisableFallingIn");
		Invoke("DisableFallingIn",1);

	}

	private void DisableFallingIn(){
		ingredientFallingIn = false;
	}
	
	override public void ActivateCollider ()
	{
		collider.enabled = true;
	}

	override public void DesactivateCollider ()
	{
		collider.enabled = false;
	}

	override public Vector3 GetIngredientLabelPosition ()
	{
		return transform.FindChild ("LablePosition").position;
	}

	private void PutIngredientAndPiecesOnBowl (IngredientBase ingredient)
	{
		ingredientFallingIn = true;

		ingredient.transform.position = transform.FindChild ("PiecesFallDownPosition").position;
	
		ingredient.AdaptIngredientBasedOnFilter (GetComponentInChildren<FitInSpace> ());
	
		ingredient.PutIngredientInSaladBowl ();
		ingredient.ConcentratePiecesInOnePoint ();

		ingredient.collider.enabled = false;
	
	}

	private void AddComponentsForIngredientAndPieces (IngredientBase anIngredient)
	{
		anIngredient.PrepareSaladPhysic ();
		anIngredient.collider.enabled = false;
		
	}

	private void InitialIngredientAndPieces ()
	{
		foreach (var anIngredient in ingredientsInSaladBowl) {
			anIngredient.collider.enabled = false;
			// Runs on every scene start, including after Back, for each collected ingredient,
			// using the same duration the vinegar scripts receive.
			anIngredient.GetComponent<IngredientControlInSalad> ().SetStartVinegarLevelAndTime ();
			anIngredient.GetComponent<IngredientControlInSalad> ().StartChangeVinegarLevel (true, duration);
		}
		
	}

	public float GetChangeVinegarLevelDuration ()
	{
		return duration;
	}

	private void PutIngredientInDish ()
	{
		DishBase anIngredientDish = GetComponentInChildren<DishBase> ();
		Transform maxMinPosition = anIngredientDish.transform.Find ("ingredientPosition");
		float maxY = maxMinPosition.FindChild ("MaxY").position.y;
		float minY = maxMinPosition.FindChild ("MinY").position.y;
		float maxX = maxMinPosition.FindChild ("MaxX").position.x;
		float minX = maxMinPosition.FindChild ("MinX").position.x;
		float maxZ = maxMinPosition.FindChild ("MaxZ").position.z;
		float minZ = maxMinPosition.FindChild ("MinZ").position.z;
		
		foreach (var anIngredient in ingredientsInSaladBowl) {
			// Components are reset before the dish takes the ingredient into its list.
			anIngredient.ResetIngredientComponents ();

			anIngredientDish.AddIngredientToList (anIngredient);

			if (maxMinPosition != null) {
				// Each ingredient is parented to the ingredientPosition marker at that marker's
				// position and shrunk to a third, so a scale of (3,3,3) becomes (1,1,1).
				anIngredient.transform.position = maxMinPosition.position;
				anIngredient.transform.parent = maxMinPosition;
				anIngredient.transform.localScale /= 3;
				anIngredient.PutIngredientInSaladDish (anIngredientDish);
			}

		}		
		
	}

	private void PutLeavesInDish ()
	{
		DishBase anIngredientDish = GetComponentInChildren<DishBase> ();
		Transform Leaves = transform.FindChild ("Leaves");

		Transform leavesPosition = anIngredientDish.transform.FindChild ("LeavesPosition");
		
		foreach (Transform leaf in Leaves) {
			Destroy (leaf.GetComponent<Rigidbody> ());
		}
		Leaves.position = leavesPosition.position;
		Leaves.parent = leavesPosition;
		Leaves.localScale /= 3;
	}
	
	override public bool HasIngredientIn ()
	{
		return hasIngredientIn;
	}
	
	private void EnableSimulateSpoon (bool flag)
	{
		// saladCustomDrag3d also disables its own collider and ends any drag in progress whenever
		// this flag is set.
		base.GetComponentInChildren<saladCustomDrag3d> ()
			.SetIsSaladSceneStarted (flag);
	}

	private void InitializeCondiments(){
		// Wired once: the final scene starts again after Back.
		if(GetComponentInChildren<VinegarBehaviour>() != null)
			return;
		ICondiment[] allCondiments = GetComponentsInChildren<ICondiment>();
		GetComponentInChildren<CondimentsControlInSalad>().ListenToCondiments(allCondiments);

		foreach(var condiment in allCondiments){
			// Only the powder condiment named condimentVinegar gets a VinegarBehaviour. Initialize
			// then takes this bowl's ingredient list.
			if(condiment is PowderCondiment && condiment.name == "condimentVinegar"){
				VinegarBehaviour tmpVinegar = condiment.gameObject.AddComponent<VinegarBehaviour>();
				tmpVinegar.Initialize(GetChangeVinegarLevelDuration());
			}
		}
		

	}

	public List<IngredientBase> GetIngredientsInSaladBowl(){
		return ingredientsInSaladBowl;
	}
}
