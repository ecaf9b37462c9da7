/*
 * Controls the omelette model. Its unbroken body grows in through scale tweens, and its
 * EggOmelettePiece children can be detached into separate physics pieces. The isEggDetached flag
 * records whether that happened and decides whether pan and wok setup use the base behavior or
 * grow the unbroken body.
 */
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class EggOmelette : IEggStateModel
{
	private UnDetachedEgg undetachedEgg;
	private bool isEggDetached;
	public Vector3 origSize;
	
	// Use this for initialization
	void Start ()
	{
		undetachedEgg = transform.GetComponentInChildren<UnDetachedEgg>();
		origSize = undetachedEgg.transform.localScale;
		// The authored scale is kept in origSize, and the body starts at 30% of it.
		undetachedEgg.transform.localScale = origSize * 0.3f;
		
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
		List<EggOmelettePiece>eggPieces = new List<EggOmelettePiece>(transform.GetComponentsInChildren<EggOmelettePiece>());
		
		eggPieces.ForEach(p=> p.DetachFromEgg());
		isEggDetached = true;
	}
	
	public override void PrepareFriedIngredient ()
	{
		if(isEggDetached)
		{
			base.PrepareFriedIngredient ();
		}
		else
		{
			Grow(origSize);
		}
		
		// Runs in both branches: it finds the frying pan and calls TriggerSwitchCollider(true) on
		// its Switch.
		UnityObjectHelper.FindObjectByType<FryingPanUtensil>().GetComponentInChildren<Switch>().TriggerSwitchCollider(true);	
	}
	
	public override void PutIngredientInTheWok ()
	{
		if(!isEggDetached)
		{	
			// Each piece of the unbroken body gets wok control and a started bubble effect, then
			// the body grows to 70% of origSize.
			List<EggOmelettePiece>eggPieces = new List<EggOmelettePiece>(undetachedEgg.GetComponentsInChildren<EggOmelettePiece>());
			eggPieces.ForEach(p=>{p.gameObject.AddComponent<PiecesInWokControl>();
				 CreateBubble bubbleParticle = p.gameObject.gameObject.AddComponent<CreateBubble>();
				 bubbleParticle.StartBubbleParticle();
				 });
			
			Grow(origSize * 0.7f);		
			
		}
		else
		{
			base.PutIngredientInTheWok ();
		}

	}
	
	public void AppearFromJuiceInOven ()
	{
		Grow(origSize * 0.7f);		
		// The one-second delay matches the Grow tween; after it, the override below detaches the
		// pieces and strips their physics.
		Invoke("ResetIngredientComponents",1.0f);
	}
	
	public void Grow (Vector3 targetSize)
	{
		// Each grow restarts from a flat disc: with origSize (1,1,1) the scale jumps to (0.5,
		// 0.01, 0.5) and then eases to the target over one second.
		undetachedEgg.transform.localScale= new Vector3(origSize.x * 0.5f,0.01f,origSize.z * 0.5f);
		
		var options = new iTweenParams();
		options.time = 1.0f;
		options.scale = targetSize;
		options.easeType = iTween.EaseType.easeOutCubic;
		
		iTween.ScaleTo(undetachedEgg.gameObject, options.ToHash());		
	}
	
	public override void ConcentratePiecesInOnePoint ()
	{	
		DetachEggPieces();
		base.ConcentratePiecesInOnePoint ();
	}
	
	public override void ResetIngredientComponents ()
	{
		DetachEggPieces();
		DeletePhysic();
		base.ResetIngredientComponents ();
		
	}
	
	public void DeletePhysic ()
	{
		EggOmelettePiece[] eggPieces = GetComponentsInChildren<EggOmelettePiece>();
		
		foreach(EggOmelettePiece eggPiece in eggPieces)
		{
			Destroy(eggPiece.rigidbody);
			eggPiece.collider.isTrigger = true;
		}
	}
	
	public override void PrepareIngredientInPlate ()
	{
		transform.parent.transform.localScale = new Vector3(0.6f,0.6f,0.6f);
		
		base.PrepareIngredientInPlate ();
	}


}
