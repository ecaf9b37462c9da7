/*
 * Abstract Unity component that sets up an ingredient model's pieces for each kitchen station.
 * Most methods walk GetComponentsInChildren<Renderer>() and treat each renderer's GameObject as
 * one physical piece. They switch its collider, reuse or add a Rigidbody, and attach station
 * behaviours such as bubbles, pot or wok drag, mixer or slicing tools. Many of them dereference a
 * piece's collider or rigidbody without a null check, so pieces need a collider and, for some
 * calls, an earlier Prepare call. ResetComponents strips added behaviours so the model can be set
 * up again, and every method is virtual so an ingredient subclass can override it.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class IEggStateModel : MonoBehaviour
{
	/// <summary>
	/// Per-station scale vectors, all defaulting to unit scale; of these, only sizeInFinalPot is
	/// read in this class, by PrepareSoupBoiledIngredient.
	/// </summary>
	public Vector3 sizeInFridge =  new Vector3(1.0f,1.0f,1.0f); 
	public Vector3 sizeInContainer = new Vector3(1.0f,1.0f,1.0f);
	public Vector3 sizeOnTable = new Vector3(1.0f,1.0f,1.0f);
	public Vector3 sizeInPot = new Vector3(1.0f,1.0f,1.0f);
	public Vector3 sizeInPan = new Vector3(1.0f,1.0f,1.0f);
	public Vector3 sizeInCuttingBoard = new Vector3(1.0f,1.0f,1.0f);
	public Vector3 sizeInMixer = new Vector3(1.0f,1.0f,1.0f);
	public Vector3 sizeInWok = new Vector3(1.0f,1.0f,1.0f);
	public Vector3 sizeInSaladBowl = new Vector3(1.0f,1.0f,1.0f);
	public Vector3 sizeInOven = new Vector3(1.0f,1.0f,1.0f);
	public Vector3 sizeInJuiceMachine = new Vector3(1.0f,1.0f,1.0f);
	public Vector3 sizeInFinalPot = new Vector3(1.0f,1.0f,1.0f);
	public Vector3 sizeInPastaPlate = new Vector3(1.0f, 1.0f, 1.0f);
	public Vector3 sizeInRecycleBin = new Vector3(1.0f,1.0f,1.0f);

	public virtual void SetCookedLevel( float friedLevel )
	{
		// Clamps the level into 0..1, so 1.4 becomes 1 and -0.2 becomes 0, before it is written to
		// each piece's "_Blend" shader float; reading renderer.material gives each renderer its
		// own material instance.
		friedLevel = Mathf.Clamp01( friedLevel );
		var renderers = GetComponentsInChildren<Renderer>();
		foreach ( var renderer in renderers )
		{
			renderer.material.SetFloat( "_Blend", friedLevel );
		}
	}

	public virtual void ResetIngredientComponents()
	{
		ResetComponents ();
	}

	/// <summary>
	/// Keeps colliders, mesh filters and renderers, transforms, GratterPoint and
	/// IngredientInThePlate on every object. On the model's own GameObject it also keeps Drag3d,
	/// input detectors and this component. Anything else, including Rigidbodies and the behaviours
	/// added by the Prepare methods, is destroyed at once.
	/// </summary>
	protected void ResetComponents()
	{
		var componentsToResetForInput = new List<UnityInputDetectorBehaviour>();
		var components = transform.GetComponentsInChildren<Component>();
		foreach ( var component in components )
		{
			var componentIsTransform = (component is Transform);
			var componentIsMeshs = (component is MeshFilter || component is MeshRenderer);
			var componentIsCollider = (component is Collider);
			var componentIsModel = (component.gameObject == gameObject);
			var componentIsDragger = (component is Drag3d);
			var componentIsRigigbody = (component is Rigidbody);
			var componentIsInput = (component is UnityInputDetectorBehaviour);
			var componentIsSelf = (component is IEggStateModel);
			var componentIsGratterPoint = (component is GratterPoint);
			var componentIsIngredientInPlate = (component is IngredientInThePlate);

			if ( componentIsCollider ) continue;
			if ( componentIsMeshs ) continue;
			if( componentIsTransform ) continue;
			if ( componentIsGratterPoint ) continue;
			if (componentIsIngredientInPlate) continue;
			// Input detectors on child objects are only collected here and destroyed in the second
			// loop, after the component walk ends.
			if ( !componentIsModel && componentIsInput ) componentsToResetForInput.Add( (UnityInputDetectorBehaviour)component );
			else if ( componentIsModel && (componentIsCollider || componentIsDragger || componentIsInput || componentIsSelf))
			{
				continue;
			}
			else DestroyImmediate( component );
		}

		foreach ( var component in componentsToResetForInput )
		{
			DestroyImmediate( component );
		}
	}

	public virtual void ConcentratePiecesInOnePoint()
	{
		// Zeroes the model's local position and each piece's local position, so all pieces
		// collapse onto the model's parent origin.
		transform.localPosition = new Vector3 (0, 0, 0);
		var renderers = transform.GetComponentsInChildren<Renderer>();
		foreach ( var renderer in renderers )
		{
			renderer.transform.localPosition = new Vector3 (0,0,0);
		}
	}

	public virtual void PrepareIngredientForTheBoard()
	{
		var renderers = GetComponentsInChildren<Renderer>();
		foreach ( var renderer in renderers )
		{
			// renderer.rigidbody is the legacy shortcut that yields the attached Rigidbody or
			// null; an existing body is reused rather than duplicated.
			var rigidbody = renderer.rigidbody;
			if ( rigidbody == null )
			{
				rigidbody = renderer.gameObject.AddComponent<Rigidbody>();
			}
			rigidbody.velocity = new Vector3(0f, 0f, 0f);
			rigidbody.useGravity = true;
			renderer.gameObject.collider.isTrigger = false;
		}
	}

	public virtual void PrepareSliceableIngredient()
	{
		var renderers = GetComponentsInChildren<Renderer>();
		foreach ( var renderer in renderers )
		{
			renderer.gameObject.collider.isTrigger = false;
			// Each piece gets the slicing components; the UV target starting at u 0.5 with width
			// 0.5 covers u from 0.5 to 1.0 across the full v range.
			renderer.gameObject.AddComponent<ShatterTool>();
			renderer.gameObject.AddComponent<TargetUvMapper>();
			renderer.gameObject.AddComponent<SliceableBehavior>();
			renderer.GetComponent<TargetUvMapper>().targetStart = new Vector2(0.5f,0.0f);
			renderer.GetComponent<TargetUvMapper>().targetSize = new Vector2(0.5f,1.0f);
		}
	}

	public virtual void PrepareFriedIngredient()
	{
		var renderers = GetComponentsInChildren<Renderer>();
		foreach ( var renderer in renderers )
		{
			renderer.gameObject.collider.isTrigger = false;
			// Bubbles are generated here but not started, unlike PutIngredientInTheWok, which also
			// calls StartBubbleParticle.
			var bubbles = renderer.gameObject.AddComponent<CreateBubble>();
			bubbles.GenerateBubbles();
			var rigidbody = renderer.rigidbody;
			if ( rigidbody == null )
			{
				rigidbody = renderer.gameObject.AddComponent<Rigidbody>();
			}
			rigidbody.useGravity = true;
			rigidbody.velocity = Vector3.zero;
		}
	}

	public virtual void PrepareBakeIngredient()
	{
		var renderers = transform.GetComponentsInChildren<Renderer>();
		foreach ( var renderer in renderers )
		{
			// Adds a Rigidbody without checking for an existing one, so this expects
			// ResetComponents to have removed earlier bodies; the collider is also re-enabled.
			renderer.gameObject.AddComponent<Rigidbody>();
			renderer.rigidbody.velocity = new Vector3(0f, 0f, 0f);
			renderer.gameObject.collider.enabled = true;
			renderer.gameObject.collider.isTrigger = false;
		}
	}

	public virtual void PrepareMixIngredient()
	{
		var renderers = GetComponentsInChildren<Renderer>();
		foreach ( var renderer in renderers )
		{
			// Like PrepareBakeIngredient, it assumes no Rigidbody is present, then tags each piece
			// with IngredientInMixer.
			renderer.gameObject.AddComponent<Rigidbody>();
			renderer.rigidbody.velocity = new Vector3(0f, 0f, 0f);
			renderer.gameObject.collider.isTrigger = false;
			renderer.gameObject.AddComponent<IngredientInMixer>();
		}
	}

	public virtual void StopPhysicForMixIngredient()
	{
		var renderers = GetComponentsInChildren<Renderer>();
		foreach ( var renderer in renderers )
		{
			// Reverses PrepareMixIngredient: the Rigidbody is removed with the deferred Destroy,
			// and the collider turns into a trigger so pieces stop colliding.
			Destroy(renderer.rigidbody);
			renderer.gameObject.collider.isTrigger = true;
		}
	}

	public virtual void PrepareBoiledIngredient()
	{
		var renderers = GetComponentsInChildren<Renderer>();
		foreach ( var renderer in renderers )
		{
			renderer.gameObject.AddComponent<Rigidbody>();
			renderer.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
			renderer.rigidbody.velocity = new Vector3(0f, 0f, 0f);
			renderer.gameObject.collider.isTrigger = false;
			// Each piece gets pot drag with an upward normal and a maxPower of 1.0.
			var physicDrag = renderer.gameObject.AddComponent<PhysicDragInPot>();
			physicDrag.normal = new Vector3(0,1,0);
			physicDrag.maxPower = 1.0f;
		}
	}

	public virtual void ActivateBoilingPhysic()
	{
		var renderers = GetComponentsInChildren<Renderer>();
		foreach ( var renderer in renderers )
		{
			// Gravity is switched off only for pieces that have a body, so pieces that have not
			// been prepared are skipped silently.
			if(renderer.rigidbody != null)
				renderer.rigidbody.useGravity = false;
		}
	}

	public virtual void DeactivateBoilingPhysic()
	{
		var renderers = GetComponentsInChildren<Renderer>();
		foreach ( var renderer in renderers )
		{
			// Counterpart of ActivateBoilingPhysic, restoring gravity on pieces that have a body.
			if(renderer.rigidbody != null)
				renderer.rigidbody.useGravity = true;
		}
	}

	public virtual void UpdateBoilingMove( float boilingMagnitude )
	{
		var renderers = GetComponentsInChildren<Renderer>();
		foreach ( var renderer in renderers )
		{
			// Pushes each piece with a force of length boilingMagnitude in a random direction, for
			// example a length of 2 for a magnitude of 2. It needs a Rigidbody on every piece, as
			// added by PrepareBoiledIngredient.
			var vector = UnityEngine.Random.onUnitSphere;
			renderer.rigidbody.AddForce( vector * boilingMagnitude );
		}
	}

	public virtual void LimitBoilingMoves( float limitY )
	{
		var renderers = GetComponentsInChildren<Renderer>();
		foreach (var renderer in renderers)
		{
			// With limitY 1.0, a piece at y 1.2 is snapped down to 1.0 and then nudged downward
			// with a force of 0.5; pieces at or below the limit are untouched.
			if( renderer.transform.position.y > limitY )
			{
				renderer.transform.position = Vector3Helper.ModifyY(renderer.transform.position,limitY);
				renderer.rigidbody.AddForce(new Vector3(0,-1,0) * 0.5f);
			}
		}
	}

	public virtual void PrepareSoupBoiledIngredient()
	{
		// The parent must carry an IngredientBase. It is detached to the scene root, so the
		// localScale set from sizeInFinalPot is its world scale.
		IngredientBase soupBase = transform.parent.GetComponent<IngredientBase>();
		soupBase.transform.parent = null;
		soupBase.transform.localScale = sizeInFinalPot;
		
		var renderers = GetComponentsInChildren<Renderer>();
		foreach ( var renderer in renderers )
		{
			// Only pieces with a collider get the boiling physics, which matches
			// PrepareBoiledIngredient's setup.
			if(renderer.gameObject.collider != null)
			{
				
				renderer.gameObject.collider.isTrigger = false;
				renderer.gameObject.AddComponent<Rigidbody>();
				renderer.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
				renderer.rigidbody.velocity = new Vector3(0f, 0f, 0f);
				var physicDrag = renderer.gameObject.AddComponent<PhysicDragInPot>();
				physicDrag.normal = new Vector3(0,1,0);
				physicDrag.maxPower = 1.0f;
			}
		}
	}

	public virtual void ResetIngredientPhysicInPot()
	{
		var renderers = GetComponentsInChildren<Renderer>();
		foreach (var renderer in renderers)
		{
			// Re-enables each collider and adds a Rigidbody only if it is missing, leaving the
			// trigger and gravity settings as they were.
			renderer.collider.enabled = true;
			if (renderer.rigidbody == null)
				renderer.gameObject.AddComponent<Rigidbody>();
			
		}
	}

	public virtual void PutIngredientInTheWok()
	{
		var renderers = GetComponentsInChildren<Renderer>();
		foreach ( var renderer in renderers )
		{
			renderer.gameObject.collider.isTrigger = false;
			// Requires a BoxCollider on every piece.
			var collider = renderer.gameObject.GetComponent<BoxCollider>();
			Vector3 size = collider.size;
			
			// because of the wok size in relation with the slice object
			if( size.x * renderer.transform.localScale.x < 0.03f )
			{
				size.x = 0.03f / ( renderer.transform.localScale.x );
			}
			if( size.y * renderer.transform.localScale.y < 0.03f )
			{
				size.y = 0.03f / ( renderer.transform.localScale.y );
			}
			if( size.z * renderer.transform.localScale.z < 0.03f )
			{
				size.z = 0.03f / ( renderer.transform.localScale.z );
			}
			collider.size = size;
			
			// Wok pieces get PhysicDrag3d with an upward normal and maxPower 1.2, plus the
			// PiecesInWokControl that WokSimulateCook later looks for.
			var physicDrag = renderer.gameObject.AddComponent<PhysicDrag3d>();
			renderer.gameObject.AddComponent<PiecesInWokControl>();
			physicDrag.normal = new Vector3(0,1,0);
			physicDrag.maxPower = 1.2f;
			var bubbles = renderer.gameObject.AddComponent<CreateBubble>();
			bubbles.GenerateBubbles();
			bubbles.StartBubbleParticle();
			var rigidbody = renderer.rigidbody;
			if ( rigidbody == null )
			{
				rigidbody = renderer.gameObject.AddComponent<Rigidbody>();
			}
			rigidbody.useGravity = true;
			rigidbody.velocity = Vector3.zero;

		}
	}

	public virtual void PutIngredientInWokDish( DishBase wokDish )
	{
		// The dish needs a child named "ingredientPosition" with MaxY, MinY, MaxX, MinX, MaxZ and
		// MinZ markers; their world coordinates form the allowed box.
		var ingredientPosition = wokDish.transform.Find("ingredientPosition");
		float maxYDish = ingredientPosition.FindChild("MaxY").position.y;
		float minYDish = ingredientPosition.FindChild("MinY").position.y;
		float maxXDish = ingredientPosition.FindChild("MaxX").position.x;
		float minXDish = ingredientPosition.FindChild("MinX").position.x;
		float maxZDishh = ingredientPosition.FindChild("MaxZ").position.z;
		float minZDish = ingredientPosition.FindChild("MinZ").position.z;
		
		var colliders = GetComponentsInChildren<BoxCollider>();
		foreach( var collider in colliders )
		{
			
			// Each box collider's world bounds are shifted back inside the box. For example, with
			// maxY 1.0 and bounds.max.y 1.1, the piece moves down by 0.1. The max test runs before
			// the min test, so a piece taller than the box ends aligned to the minimum.
			if(collider.bounds.max.y > maxYDish)
			{
				var modifyPosition = collider.transform.position;
				modifyPosition.y += maxYDish - (collider.bounds.max.y);
				collider.transform.position = modifyPosition;
				
			}
			if(collider.bounds.min.y < minYDish)
			{
				var modifyPosition = collider.transform.position;
				modifyPosition.y += minYDish - (collider.bounds.min.y);
				collider.transform.position = modifyPosition;
			}
			// x
			if(collider.bounds.max.x > maxXDish)
			{
				var modifyPosition = collider.transform.position;
				modifyPosition.x += maxXDish - (collider.bounds.max.x);
				collider.transform.position = modifyPosition;
				
			}
			if(collider.bounds.min.x < minXDish)
			{
				var modifyPosition = collider.transform.position;
				modifyPosition.x += minXDish - (collider.bounds.min.x);
				collider.transform.position = modifyPosition;
			}
			// z
			if(collider.bounds.max.z > maxZDishh)
			{
				var modifyPosition = collider.transform.position;
				modifyPosition.z += maxZDishh - (collider.bounds.max.z);
				collider.transform.position = modifyPosition;
				
			}
			if(collider.bounds.min.z < minZDish)
			{
				var modifyPosition = collider.transform.position;
				modifyPosition.z += minZDish - (collider.bounds.min.z);
				collider.transform.position = modifyPosition;
			}
		}
		
		var renderers = GetComponentsInChildren<Renderer>();
		foreach ( var renderer in renderers )
		{
			// After placement each piece is frozen: it becomes kinematic, loses gravity and has
			// its collider disabled.
			if(renderer.rigidbody != null)
			{
				renderer.rigidbody.useGravity = false;
				renderer.rigidbody.isKinematic = true;
			}
			if(renderer.collider != null)
			{ 
				renderer.collider.enabled = false;
			}
		}
	}

	public virtual void WokSimulateCook()
	{
		var renderers = GetComponentsInChildren<Renderer>();
		foreach ( var renderer in renderers )
		{
			// Only pieces carrying PiecesInWokControl, added by PutIngredientInTheWok, are moved.
			// The integer Random.Range(-50,50) yields values from -50 to 49 for the first and
			// third arguments.
			var wokControl = renderer.transform.GetComponent<PiecesInWokControl>();
			if(wokControl != null)
			{
				wokControl.SimulateCook(Random.Range(-50,50),200,Random.Range(-50,50));
			}
		}
	}

	public virtual void PrepareSaladPhysic()
	{
		var renderers = GetComponentsInChildren<Renderer>();
		foreach ( var renderer in renderers )
		{
			// Same setup as PrepareFriedIngredient without the bubbles: solid collider, gravity on
			// and velocity cleared.
			renderer.gameObject.collider.isTrigger = false;
			var rigidbody = renderer.rigidbody;
			if ( rigidbody == null )
			{
				rigidbody = renderer.gameObject.AddComponent<Rigidbody>();
			}
			rigidbody.useGravity = true;
			rigidbody.velocity = Vector3.zero;
		}
	}

	public virtual void FinishTheIngredientInJuiceMachine()
	{
		var renderers = GetComponentsInChildren<Renderer>();
		foreach(var renderer in renderers)
		{
			// Freezes each piece as a kinematic trigger; every piece must already have a
			// Rigidbody.
			renderer.collider.isTrigger = true;
			renderer.rigidbody.useGravity = false;
			renderer.rigidbody.isKinematic = true;
		}
	}

	public virtual void PrepareIngredientInPlate()
	{
		var renderers = GetComponentsInChildren<Renderer>();
		foreach( var renderer in renderers )
		{
			// Makes colliders solid and turns gravity on, adding a body where missing; any
			// existing velocity is kept.
			renderer.collider.isTrigger = false;
			var rigidbody = renderer.rigidbody;
			if(rigidbody == null)
			{
				rigidbody = renderer.gameObject.AddComponent<Rigidbody>();
			}
			rigidbody.useGravity = true;
		}
	}

	public virtual void SetParentPositionOnly( Vector3 translationVector )
	{
		var renderers = GetComponentsInChildren<Renderer>();
		foreach ( var renderer in renderers )   
		{
			// Moves each piece by the negated vector in world space, so if the parent is then
			// moved by the vector, the pieces end where they started.
			renderer.transform.Translate(-translationVector,Space.World);
		}
	}

	public virtual void ControlFallingDirection ()
	{
		var renderers = GetComponentsInChildren<Renderer>();
		foreach( var renderer in renderers )
		{
			if(renderer.rigidbody != null)
			{
				// Removes only an upward velocity component; for example, (1,2,3) becomes (1,0,3),
				// while a downward velocity is left unchanged.
				if(renderer.rigidbody.velocity.y > 0)
				{
					renderer.rigidbody.velocity = renderer.rigidbody.velocity - new Vector3(0,renderer.rigidbody.velocity.y,0);
				}
			}
		}
	}

	public virtual bool AllowToUseUtensil(Utensil utensil)
	{
		// Allows every utensil by default; subclasses may override this to refuse some.
		return true;
	}

	public virtual bool AllowToUseFinalScene(FinalUtensil finalScene)
	{
		// Allows every final scene by default; subclasses may override this.
		return true;
	}

}
