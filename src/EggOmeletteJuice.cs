/*
 * Controls the liquid omelette state through a child EggOmeletteJuiceRenderer. It rejects cutting
 * boards, boiling pots, and salad and soup final scenes, and it maps a cooked level to a shader
 * blend value. For the pan, oven, wok and plate it rescales the parent ingredient, gives the
 * renderer a rigidbody with drag or wok control, and replays the renderer's animation. The
 * renderer is found in Start or by InitializeRenderer, though several methods use it directly.
 */
using UnityEngine;

public class EggOmeletteJuice : IEggStateModel
{
	private EggOmeletteJuiceRenderer eggRenderer;
	public Vector3 sizeAfterProcessedOnTable = new Vector3(1,1,1);
	
	// Use this for initialization
	void Start ()
	{
		eggRenderer = GetComponentInChildren<EggOmeletteJuiceRenderer>();
	}
	
	private void InitializeRenderer(){
		if(eggRenderer == null){
			eggRenderer = GetComponentInChildren<EggOmeletteJuiceRenderer>();
		}
	}
	
	public override bool AllowToUseUtensil (Utensil utensil)
	{
		if(utensil is CuttingBoardUtensil)
		{
			return false;
		}
		if(utensil is BoilingPotUtensil)
		{
			return false;
		}
		return true;
	}

	public override bool AllowToUseFinalScene (FinalUtensil finalscene)
	{
		if(finalscene is SaladFinalUtensil)
		{
			return false;
		}
		if(finalscene is SoupFinalUtensil)
		{
			return false;
		}
		return true;
	}
	
	public override void SetCookedLevel (float friedLevel)
	{
		// Levels outside 0 to 1 are clamped, so 1.4 sets _Blend to 1 and -0.2 sets it to 0.
		friedLevel = Mathf.Clamp01(friedLevel);
		SkinnedMeshRenderer renderer = eggRenderer.GetComponentInChildren<SkinnedMeshRenderer>();
		
		if(renderer != null)
		{
			renderer.material.SetFloat("_Blend", friedLevel);
		}
	}
	
	public override void ResetIngredientComponents ()
	{	
		Destroy(eggRenderer.rigidbody);
		eggRenderer.gameObject.collider.isTrigger = true;
	}

	public override void ConcentratePiecesInOnePoint ()
	{
		eggRenderer.transform.localPosition = Vector3.zero;
	}
	
	public void DeletePhysic ()
	{
		GetComponentInChildren<Collider>().enabled = false;
		DestroyImmediate(GetComponentInChildren<Rigidbody>());
	}
	
	public override void PrepareFriedIngredient ()
	{
		IngredientBase parentIgredient = transform.parent.GetComponent<IngredientBase>();
		parentIgredient.ResetIngredientComponents();

		// The parent ingredient's components are reset and it is taken off its holder before it
		// gets the pan size.
		parentIgredient.transform.parent = null;
		parentIgredient.transform.localScale = sizeInPan;
		PrepareFriedAnimatedRenderer();
	}

	private void PrepareFriedAnimatedRenderer ()
	{
		InitializeRenderer();
		eggRenderer.gameObject.collider.isTrigger = false; 

		PhysicDrag3d drag = eggRenderer.gameObject.AddComponent<PhysicDrag3d>();
		eggRenderer.GetComponentInChildren<SkinnedMeshRenderer>().gameObject.AddComponent<CreateBubble>();
		eggRenderer.GetComponent<UnityInputDetectorBehaviour>().enabled = true;
		
		PieceControl piceControl = eggRenderer.gameObject.AddComponent<PieceControl>();
		
		drag.normal = new Vector3(0,1,0);
		drag.maxPower = 1;

		// The added rigidbody falls under gravity from rest and may only rotate about the Y axis.
		Rigidbody rb = eggRenderer.gameObject.AddComponent<Rigidbody>();
		rb.useGravity = true;
		rb.velocity = Vector3.zero;
		rb.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		PlayRendererAnimation(1.3f,0.0f);
	}

	private void PlayRendererAnimation (float speed, float delay)
	{	
		AnimationHelper.SetPlaySpeed(eggRenderer.animation, speed);
		eggRenderer.animation.Play();
		eggRenderer.animation.Rewind();
		eggRenderer.animation.Sample();
		eggRenderer.animation.Stop();
		Invoke("PlayAnimation",delay);
	}

	private void PlayAnimation()
	{
		eggRenderer.animation.Play();
	}

	public override void PrepareBakeIngredient ()
	{
		IngredientBase parentIgredient = transform.parent.GetComponent<IngredientBase>();
		parentIgredient.transform.parent = null;
		parentIgredient.transform.localScale = sizeInOven;
		// The parent stops responding to dragging and its collider is off, while the renderer gets
		// its own rigidbody and a solid collider.
		parentIgredient.GetComponent<Drag3d>().enabled = false;
		parentIgredient.GetComponent<Collider>().enabled = false;
		PrepareBakeAnimatedRenderer();
	}
	
	private void PrepareBakeAnimatedRenderer ()
	{
		InitializeRenderer();
		eggRenderer.gameObject.AddComponent<Rigidbody>();
		eggRenderer.rigidbody.velocity = new Vector3(0,0,0);
		eggRenderer.gameObject.collider.enabled = true; 
		eggRenderer.gameObject.collider.isTrigger = false; 
		PlayRendererAnimation(1.3f,0.0f);
	}

	public override void PutIngredientInTheWok ()
	{
		eggRenderer.gameObject.collider.isTrigger = false; 
		
		BoxCollider box = eggRenderer.gameObject.GetComponent<BoxCollider>();
		Vector3 size = box.size;
		
		// Each box axis is widened so its world size is at least 0.03. For example, with local
		// scale 0.5 and size 0.04 the product 0.02 is too small, so the size becomes 0.06.
		if( size.x * eggRenderer.transform.localScale.x < 0.03f)
		{
			size.x = 0.03f / eggRenderer.transform.localScale.x;
		}
		if( size.y * eggRenderer.transform.localScale.y < 0.03f)
		{
			size.y = 0.03f / eggRenderer.transform.localScale.y;
		}
		if( size.z * eggRenderer.transform.localScale.z < 0.03f)
		{
			size.z = 0.03f / eggRenderer.transform.localScale.z;
		}
		box.size = size;
		
		PhysicDrag3d drag = eggRenderer.gameObject.AddComponent<PhysicDrag3d>();
		PiecesInWokControl wok = eggRenderer.gameObject.AddComponent<PiecesInWokControl>();
		drag.normal = new Vector3(0,1,0);
		drag.maxPower = 1.2f;
		
		Rigidbody rb = eggRenderer.rigidbody;
		
		// An existing rigidbody is reused; otherwise one is added.
		if(rb == null)
		{
			rb = eggRenderer.gameObject.AddComponent<Rigidbody>();
		}
		
		rb.useGravity = true;
		rb.velocity = Vector3.zero;
		
		PlayRendererAnimation(1.5f,0.1f);
	}
	
	public override void WokSimulateCook ()
	{
		PiecesInWokControl wok = eggRenderer.transform.GetComponent<PiecesInWokControl>();
		
		if(wok != null)
		{
			// Only acts if wok control was added; the first and third arguments are random
			// integers from -50 to 49, and the middle one is 200.
			wok.SimulateCook(Random.Range(-50,50),200, Random.Range(-50,50));
		}
	}
	
	public override void PrepareIngredientInPlate ()
	{
		InitializeRenderer();
		IngredientBase parentIgredient = transform.parent.GetComponent<IngredientBase>();
		// The holder is remembered so the parent can be rescaled while it is unparented and then
		// put back under it.
		Transform parent = parentIgredient.transform.parent;
		parentIgredient.transform.parent = null;
		parentIgredient.transform.localScale = sizeAfterProcessedOnTable;
		
		if(parent != null)
		{	
			parentIgredient.transform.parent = parent;
		}
		
		eggRenderer.collider.isTrigger = false;
		
		Rigidbody rb = eggRenderer.rigidbody;
		
		if(rb == null)
		{
			rb = eggRenderer.gameObject.AddComponent<Rigidbody>();
		}
		
		rb.useGravity = true;
		
		PlayRendererAnimation(1.5f,0.0f);
	}

	public override void SetParentPositionOnly (Vector3 translationVector)
	{
		// Moves the renderer by the opposite vector in world space, so a parent moved by the same
		// vector leaves the renderer in place.
		eggRenderer.transform.Translate(-translationVector,Space.World);
	}
	
	public override void ControlFallingDirection ()
	{
		if(eggRenderer.rigidbody != null)
		{
			// Any upward velocity is removed, so (1, 2, 0) becomes (1, 0, 0), while downward speed
			// is kept.
			if(eggRenderer.rigidbody.velocity.y > 0)
			{
				eggRenderer.rigidbody.velocity -= new Vector3(0,eggRenderer.rigidbody.velocity.y,0);
				
			}
		}
	}
}
