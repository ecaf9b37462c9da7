using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Test variant of the omelette, whose pieces are EggOmelettePieceTest components.
/// </summary>
public class EggOmeletteTest : IEggStateModel
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	
	private void OnTouch()
	{
	}
	
	public void DetachEggPieces ()
	{
		List<EggOmelettePieceTest>eggPieces = new List<EggOmelettePieceTest>(transform.GetComponentsInChildren<EggOmelettePieceTest>());
		
		eggPieces.ForEach(p=> p.DetachFromEgg());
	}
	
	public override void ConcentratePiecesInOnePoint ()
	{	
		base.ConcentratePiecesInOnePoint ();
	}
	
	public override void ResetIngredientComponents ()
	{
		DeletePhysic();
		base.ResetIngredientComponents ();
		
	}
	
	/// <summary>
	/// Removes piece rigidbodies and turns their colliders into triggers.
	/// </summary>
	public void DeletePhysic ()
	{
		EggOmelettePieceTest[] eggPieces = GetComponentsInChildren<EggOmelettePieceTest>();
		
		foreach(EggOmelettePieceTest eggPiece in eggPieces)
		{
			Destroy(eggPiece.rigidbody);
			eggPiece.collider.isTrigger = true;
		}
	}
}
