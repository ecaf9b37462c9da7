/*
 * Controls the animated flat mixture model, whose MixtureFlatAnimatedRenderer child carries the
 * collider, rigidbody and animation clips. Each preparation step (board, frying, plate, baking,
 * recycling) gives that child a non-trigger collider and a Rigidbody with zero velocity. All of
 * these except recycling then play "fallingmixture", so the model drops onto the surface below.
 * ResetIngredientComponents strips components that such steps add, and the plate and frying steps
 * reach it first through the parent ingredient. Slicing hands over to the flat model by switching
 * the parent mixture's state.
 */
using UnityEngine;

public class MixtureFlatAnimated : IMixtureStateModel
{
	private MixtureFlatAnimatedRenderer mixtureRenderer;
	/// <summary>
	/// Target world scale for the parent ingredient when it is put on a plate.
	/// </summary>
	public Vector3 sizeAfterProcessedOnTable;
	
	// Use this for initialization
	void Start ()
	{
		mixtureRenderer = this.GetComponentInChildren<MixtureFlatAnimatedRenderer>();
	}
	
	private void InitializeRenderer()
	{
		if (mixtureRenderer == null)
		{
			mixtureRenderer = this.GetComponentInChildren<MixtureFlatAnimatedRenderer>();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public override void SetCookedLevel(float friedLevel)
	{
		// Clamped to 0..1, so 1.3 becomes 1, and written as "_Blend" on the SkinnedMeshRenderer
		// children only; other renderers keep their value.
		friedLevel = Mathf.Clamp01(friedLevel);
		SkinnedMeshRenderer[] mixtureRenderers = GetComponentsInChildren <SkinnedMeshRenderer>();
		foreach(SkinnedMeshRenderer mixutreRenderer in mixtureRenderers)
		{
			mixutreRenderer.material.SetFloat("_Blend", friedLevel);
		}
	}
	
	public override void ResetIngredientComponents ()
	{
		InitializeRenderer();
		
		mixtureRenderer.gameObject.collider.isTrigger = true;
		// Walks this object and its active children. Transforms, colliders, mesh filters and mesh
		// renderers, Animation and state models survive anywhere. Drag3d and the renderer
		// component survive only on the renderer's object. Anything else, such as a Rigidbody
		// added by a preparation step, is removed at once with DestroyImmediate, so a later
		// AddComponent does not meet it.
		Component[] components = this.transform.GetComponentsInChildren<Component>();
		foreach(Component component in components)
		{
			bool componentIsTransform = component is Transform;
			bool oldRendererComponent = (component is MeshFilter  || 
										component is MeshRenderer || 
										component is SkinnedMeshRenderer);
			
			bool componentIsCollider = component is Collider;
			bool boxColliderOfMixture = (component.gameObject == mixtureRenderer.gameObject);
			bool componentIsDrag = component is Drag3d;
			bool componentIsMixtureState = component is IMixtureStateModel;
			bool componentIsMixtureRenderer = component is MixtureFlatAnimatedRenderer;
			bool componentIsAnimation = component is Animation;		
			bool componentIsRigidBody = component is Rigidbody;		
								
			bool mixtureAllowedComponents = boxColliderOfMixture &&  
											 (componentIsCollider ||  
											  componentIsDrag ||
											  componentIsMixtureRenderer );
			
			if (componentIsCollider)
			{
				continue;
			}
			
			if (oldRendererComponent)
			{
				continue;
			}
			
			if (componentIsTransform)
			{
				continue;
			}
			
			if (componentIsAnimation)
			{
				continue;
			}		

			if (componentIsMixtureState)
			{
				continue;
			}
				
			if (mixtureAllowedComponents)
			{
				continue;
			}
			
			GameObject.DestroyImmediate(component);
		}
	}

	public override void ConcentratePiecesInOnePoint ()
	{
		InitializeRenderer();
		
		mixtureRenderer.transform.localPosition = Vector3.zero;
	}
	
	public override void PrepareIngredientForTheBoard ()
	{
		InitializeRenderer();
		// Reuses an existing Rigidbody or adds one, clears its velocity and turns gravity and a
		// solid collider on before the falling clip.
		Rigidbody rigidbody = mixtureRenderer.rigidbody;
		if ( rigidbody == null)
		{
			rigidbody = mixtureRenderer.gameObject.AddComponent<Rigidbody>();
		}
		rigidbody.velocity = new Vector3(0,0,0);
		rigidbody.useGravity = true;
		mixtureRenderer.gameObject.collider.isTrigger = false;
		PlayRendererAnimation("fallingmixture",1f);
	}
	
	public override void PrepareFriedIngredient ()
	{
		// Clearing the mixture's components first can remove a Rigidbody left by an earlier step
		// before PrepareFriedAnimatedRenderer adds a new one.
		IngredientBase ownIngredientBase = this.transform.parent.GetComponent<IngredientBase>();
		ownIngredientBase.ResetIngredientComponents();
		
		ownIngredientBase.transform.GetComponent<Drag3d>().enabled = false;
		ownIngredientBase.collider.enabled = false;
		ownIngredientBase.transform.parent = null;
		
		PrepareFriedAnimatedRenderer();
	}
	
	public override void PrepareIngredientInPlate ()
	{
		IngredientBase ownIngredientBase = this.transform.parent.GetComponent<IngredientBase>();
		ownIngredientBase.ResetIngredientComponents();
		
		ownIngredientBase.collider.enabled = false;
		
		// Detach, scale, reattach: localScale then equals the world scale
		// sizeAfterProcessedOnTable, and reparenting keeps that world size.
		Transform parent = ownIngredientBase.transform.parent;
		ownIngredientBase.transform.parent = null;
		ownIngredientBase.transform.localScale = this.sizeAfterProcessedOnTable;
		if( parent != null)
		{
			ownIngredientBase.transform.parent = parent;
		}
		PreparePlateAnimatedRenderer();
	}
	
	private void PreparePlateAnimatedRenderer ()
	{
		InitializeRenderer();
		
		mixtureRenderer.gameObject.collider.isTrigger = false;
		Rigidbody rigidbody = mixtureRenderer.gameObject.rigidbody;
		
		if ( rigidbody == null)
		{
			rigidbody = mixtureRenderer.gameObject.AddComponent<Rigidbody>();
		}

		rigidbody.useGravity = true;
		rigidbody.velocity = Vector3.zero;
		PlayRendererAnimation("fallingmixture",1f);
	}	
	
	public override void SetParentPositionOnly (Vector3 translationVector)
	{
		// Moves this model opposite to the given vector in world space, so (0, 1, 0) shifts it 1
		// unit down.
		this.transform.Translate(-translationVector, Space.World);
	}
	
	public override void PrepareSliceableIngredient ()
	{
		// The renderer has to be cached before the switch below deactivates this object, because
		// GetComponentInChildren skips inactive children.
		InitializeRenderer();
		
		MixtureIngredient mixture = this.transform.parent.GetComponent<MixtureIngredient> ();
		mixture.SwitchMixtureState(MixtureState.MixtureFlatCut);
		// The flat model's content is moved to where the animated renderer lay, and then the flat
		// model prepares itself for slicing.
		MixtureFlat mixtureFlat = mixture.transform.FindChild("mixtureFlat").GetComponent<MixtureFlat>();
		mixtureFlat.transform.FindChild("3D_ingredients_after_mixing").position = mixtureRenderer.transform.position;
		mixtureFlat.PrepareSliceableIngredient ();
	}

	private void PrepareFriedAnimatedRenderer ()
	{
		InitializeRenderer();
		mixtureRenderer.gameObject.collider.isTrigger = false;
		
		PhysicDrag3d physicDrag = mixtureRenderer.gameObject.AddComponent<PhysicDrag3d>();
		CreateBubble createBubble = mixtureRenderer.gameObject.AddComponent<CreateBubble>();
		createBubble.GenerateBubbles();
		mixtureRenderer.GetComponent<UnityInputDetectorBehaviour>().enabled = true;
		
		PieceControl pieceControl = mixtureRenderer.gameObject.AddComponent<PieceControl>();
		physicDrag.normal = new Vector3(0,1,0);
		physicDrag.maxPower = 1f; 
		
		Rigidbody rigidbodyPiece = mixtureRenderer.gameObject.AddComponent<Rigidbody>();
		rigidbodyPiece.useGravity = true;
		rigidbodyPiece.velocity = Vector3.zero;		
		// Rotation about X and Z is frozen, so the piece can turn only about the Y axis.
		rigidbodyPiece.constraints = RigidbodyConstraints.FreezeRotationX|
									 RigidbodyConstraints.FreezeRotationZ;
		
		PlayRendererAnimation("fallingmixture",1f);
		
		// One second after the falling clip starts, PlayFryingMixtureAnimation plays
		// "fryingmixture" at speed 0, so that clip holds instead of advancing, and sets the X and
		// Z freeze again.
		Invoke("PlayFryingMixtureAnimation", 1f);
		
	}	
	
	private void PlayFryingMixtureAnimation()
	{
		PlayRendererAnimation("fryingmixture",0f);
		mixtureRenderer.rigidbody.constraints = RigidbodyConstraints.FreezeRotationX|
												 RigidbodyConstraints.FreezeRotationZ;
	}
	
	private void ConstraintYRigidBodyInPan()
	{
		mixtureRenderer.rigidbody.constraints = RigidbodyConstraints.FreezePositionY|
												 RigidbodyConstraints.FreezeRotationZ|
  												 RigidbodyConstraints.FreezeRotationX;	
	}
	
	private void PlayRendererAnimation (string clipName, float speed)
	{
		InitializeRenderer();
		
		AnimationHelper.SetPlaySpeed(mixtureRenderer.animation, speed);
		mixtureRenderer.animation.Play(clipName);
	}
	
	public override void PrepareBakeIngredient ()
	{
		InitializeRenderer();
		
		mixtureRenderer.gameObject.AddComponent<Rigidbody>();
		
		mixtureRenderer.rigidbody.velocity = new Vector3(0,0,0);
		mixtureRenderer.gameObject.collider.enabled = true;
		mixtureRenderer.gameObject.collider.isTrigger = false;
		
		PlayRendererAnimation ("fallingmixture",1f);
	}
	
	public override void PrepareRecycleIngredient ()
	{
		InitializeRenderer();
		//Need Rigidbody for contact collider in regrate
		mixtureRenderer.gameObject.AddComponent<Rigidbody>();
		mixtureRenderer.rigidbody.velocity = new Vector3(0,0,0);
		mixtureRenderer.gameObject.collider.isTrigger = false;
		
	}
}
