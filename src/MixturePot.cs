/*
 * Handles an ingredient in the boiling pot, working on the child MixturePotRenderer. The state
 * model's overrides are used in this order: reset components, gather the pieces, prepare the
 * boiled or recycled physics, then toggle boiling and push and clamp the body each step. Most
 * methods call InitializeRenderer first, so they also work if they run before Start.
 */
using UnityEngine;

public class MixturePot : IMixtureStateModel {

	MixturePotRenderer mixtureRenderer;

	// Use this for initialization
	void Start () {

		mixtureRenderer = GetComponentInChildren<MixturePotRenderer>();

	}
	
	/// <summary>
	/// Lazy lookup of the renderer, so an override called before Start still finds its target.
	/// </summary>
	void InitializeRenderer()
	{
		if(mixtureRenderer == null)
		{
			mixtureRenderer = GetComponentInChildren<MixturePotRenderer>();
		}

	}

	/// <summary>
	/// Destroys every child component except transforms, colliders, mesh renderers, animations and
	/// state models. On the renderer's own object it also keeps Drag3d, the input detector and
	/// MixturePotRenderer. The renderer collider becomes a trigger, so nothing collides with it
	/// until a Prepare method makes it solid.
	/// </summary>
	public override void ResetIngredientComponents()
	{
		InitializeRenderer();
		mixtureRenderer.gameObject.collider.isTrigger=true;
		
		Component[] components = transform.GetComponentsInChildren<Component>();
		
		foreach (Component component in components)
		{
			bool isTransform = component is Transform;
			bool isRenderer = component is MeshFilter ||component is MeshRenderer || component is SkinnedMeshRenderer;
			bool isCollider = component is Collider;
			bool itselfFlag = (component.gameObject == mixtureRenderer.gameObject);
			bool isDrag3d = component is Drag3d;
			bool isInputDetector = component is UnityInputDetectorBehaviour;
			bool isIMixtureState = component is IMixtureStateModel;
			bool isMixtureRenderer = component is MixturePotRenderer;
			bool isAnimation = component is Animation;
			bool isRigidBody = component is Rigidbody;
			
			if (isCollider)
				continue;
			if (isRenderer)
				continue;
			if(isTransform)
				continue;
			if (isAnimation)
				continue;
			if (isIMixtureState)
				continue;
			if (itselfFlag && (isCollider || isDrag3d || isInputDetector || isMixtureRenderer))
				continue;
			
			Destroy(component);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public override void ConcentratePiecesInOnePoint()
	{
		InitializeRenderer();
		mixtureRenderer.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Turns the renderer into a solid, interpolated rigidbody at rest. It attaches PhysicDragInPot
	/// with an upward normal and starts its animation at speed 0.
	/// </summary>
	public override void PrepareBoiledIngredient()
	{
		InitializeRenderer();
		mixtureRenderer.gameObject.AddComponent(typeof(Rigidbody));
		mixtureRenderer.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		mixtureRenderer.rigidbody.velocity = new Vector3(0, 0, 0);
		mixtureRenderer.gameObject.collider.isTrigger=false;
		
		PhysicDragInPot physicDragInPot = mixtureRenderer.gameObject.AddComponent("PhysicDragInPot") as PhysicDragInPot;
		physicDragInPot.normal = new Vector3(0,1,0);
		physicDragInPot.maxPower = 1;

		PlayRendererAnimation(0);

	}

	/// <summary>
	/// With gravity off, the body moves only through the forces from UpdateBoilingMove.
	/// DeactivateBoilingPhysic turns gravity back on. Both skip the call if no Rigidbody exists.
	/// </summary>
	public override void ActivateBoilingPhysic()
	{
		InitializeRenderer();
		if(mixtureRenderer.rigidbody != null)
		{
			mixtureRenderer.rigidbody.useGravity = false;
		}

	}

	public override void DeactivateBoilingPhysic()
	{
		InitializeRenderer();
		if(mixtureRenderer.rigidbody != null)
		{
			mixtureRenderer.rigidbody.useGravity = true;
		}
	}

	/// <summary>
	/// Adds a Rigidbody and re-enables the collider only when the body is missing, so calling it
	/// again does not stack bodies.
	/// </summary>
	public override void ResetIngredientPhysicInPot()
	{
		InitializeRenderer();
		if(mixtureRenderer.rigidbody == null)
		{
			mixtureRenderer.collider.enabled = true;
			mixtureRenderer.gameObject.AddComponent(typeof(Rigidbody));
		}
	}

	/// <summary>
	/// Each call pushes the body in a random direction with a force whose length equals
	/// boilingMagnitude.
	/// </summary>
	public override void UpdateBoilingMove(float boilingMagnitude)
	{
		InitializeRenderer();
		Vector3 randomForce = UnityEngine.Random.onUnitSphere;
		mixtureRenderer.rigidbody.AddForce(randomForce * boilingMagnitude);
	}

	/// <summary>
	/// Does not call InitializeRenderer, so the renderer must already be cached. Above limitY the
	/// body is snapped down to limitY and gets a small 0.5 downward push.
	/// </summary>
	public override void LimitBoilingMoves(float limitY)
	{
		if(mixtureRenderer.transform.position.y > limitY)
		{
			mixtureRenderer.transform.position = Vector3Helper.ModifyY(mixtureRenderer.transform.position, limitY);
			mixtureRenderer.rigidbody.AddForce(new Vector3(0, -1f,0) * 0.5f);
		}
	}


	private void PlayRendererAnimation(float speed)
	{
		InitializeRenderer();
		AnimationHelper.SetPlaySpeed(mixtureRenderer.animation,speed);
		mixtureRenderer.animation.Play();
	}

	/// <summary>
	/// Same as PrepareBoiledIngredient but without interpolation, drag or animation.
	/// </summary>
	public override void PrepareRecycleIngredient()
	{

		InitializeRenderer();
		mixtureRenderer.gameObject.AddComponent(typeof(Rigidbody));
		mixtureRenderer.rigidbody.velocity = new Vector3(0, 0, 0);
		mixtureRenderer.gameObject.collider.isTrigger=false;

	}

	public override void PrepareSoupBoiledIngredient()
	{
		InitializeRenderer();
		mixtureRenderer.gameObject.AddComponent(typeof(Rigidbody));
		mixtureRenderer.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		mixtureRenderer.rigidbody.velocity = new Vector3(0, 0, 0);
		mixtureRenderer.gameObject.collider.isTrigger=false;
		
		PhysicDragInPot physicDragInPot = mixtureRenderer.gameObject.AddComponent("PhysicDragInPot") as PhysicDragInPot;
		physicDragInPot.normal = new Vector3(0,1,0);
		physicDragInPot.maxPower = 1;
		
		PlayRendererAnimation(0);
	}
}
