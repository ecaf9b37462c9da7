using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Egg state model whose hidden renderer child is revealed and given physics when the egg is fried,
/// baked or put in the wok.
/// </summary>
public class EggSunnyAnimated : IEggStateModel {

	private EggSunnyAnimatedRenderer eggRenderer;
	// Use this for initialization
	void Start () {
		eggRenderer = GetComponentInChildren<EggSunnyAnimatedRenderer>();
		// The yolk and white stay invisible until a cooking step calls ShowMesh.
		eggRenderer.HideMesh();
	}

	private void InitializeRenderer()
	{
		// Lets the state methods run before Start has cached the renderer.
		if(eggRenderer == null)
		{
			eggRenderer = GetComponentInChildren<EggSunnyAnimatedRenderer>();
		}
	}

	/// <summary>
	/// Sets the cooked level: 
	///  0.0 - normal 気体的
	///  value bigger than 0.0 - fried 油炸的
	/// </summary>
	/// <param name="friedLevel">Fried level.</param>
	public override void SetCookedLevel(float friedLevel)
	{
		// The shader blend is kept in 0..1, so any level above 1 renders as fully fried.
		friedLevel = Mathf.Clamp01(friedLevel);
		SkinnedMeshRenderer[] renderers = GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach(SkinnedMeshRenderer renderer in renderers)
		{
			renderer.material.SetFloat("_Blend", friedLevel);
		}
	}
	
	/// <summary>
	/// Stacks the pieces in one point.
	/// 对切开的碎片的空间位置进行初始化,把他们都堆叠在中点
	/// </summary>
	public override void ConcentratePiecesInOnePoint()
	{
		InitializeRenderer();
		eggRenderer.transform.localPosition = Vector3.zero;
	}
	
	/// <summary>
	/// Resets the ingredient components.
	/// 重设食材的组件，移除Rigidbody
	/// </summary>
	public override void ResetIngredientComponents()
	{
		InitializeRenderer();
		// Only the Rigidbody is removed; the collider stays as a trigger so it no longer collides
		// physically.
		Destroy(eggRenderer.rigidbody);
		eggRenderer.gameObject.collider.isTrigger = true;
	}
	
	#region State transform functions
	/// <summary>
	/// Prepares the fried ingredient.
	/// 食材完成煎和煮的处理后，需要进行的组件切换操作
	/// </summary>
	public override void PrepareFriedIngredient()
	{
		// Assumes the parent holds an IngredientBase with a Drag3d and a collider; a missing one
		// throws here.
		IngredientBase parentObjectBase = transform.parent.GetComponent<IngredientBase>();
		// operate stack base
		parentObjectBase.ResetIngredientComponents();
		parentObjectBase.transform.GetComponent<Drag3d>().enabled = false;
		parentObjectBase.collider.enabled = false;
		// Detaching from the parent makes localScale below a world scale, so sizeInPan applies as
		// set.
		parentObjectBase.transform.parent = null;
		parentObjectBase.transform.localScale = sizeInPan;

		PlayShellOpeningLower();

		// create tiny bubbles in the fried egg
		PrepareFriedAnimatedRendererBubbles();

		// prepare physic ingredient object 
		Invoke("PrepareFriedAnimatedRendererPhysic", 0.3f);

	}

	/// <summary>
	/// egg created bubbles
	/// </summary>
	private void PrepareFriedAnimatedRendererBubbles()
	{
		InitializeRenderer();
		CreateBubble createBubbles = eggRenderer.GetComponentInChildren<EggSunnyAnimatedRenderer>().gameObject.AddComponent<CreateBubble>();
		createBubbles.GenerateBubbles();
	}

	/// <summary>
	/// Preparels the fried animated renderer physic.
	/// </summary>
	private void PrepareFriedAnimatedRendererPhysic()
	{
		InitializeRenderer();
		eggRenderer.ShowMesh();
		eggRenderer.gameObject.collider.isTrigger = false;

		PhysicDrag3d physicChild = eggRenderer.gameObject.AddComponent<PhysicDrag3d>();
		eggRenderer.GetComponent<UnityInputDetectorBehaviour>().enabled = true;
		physicChild.normal = new Vector3(0f, 1f, 0f);
		physicChild.maxPower = 1.0f;

		Rigidbody rigidBody = eggRenderer.gameObject.AddComponent<Rigidbody>();
		rigidBody.useGravity = true;
		// Heavier body so drag forces move the egg less abruptly.
		rigidBody.mass = 10f;			// need some weight
		rigidBody.velocity = Vector3.zero;
		// Only Y rotation is free, so the egg spins flat in the pan and never tips over.
		rigidBody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;

		// play in air animation, whirling
		PlayRendererAnimation(0.5f);
	}

	/// <summary>
	/// Plaies the shell opening.
	/// </summary>
	private void PlayShellOpening()
	{
		EggSunnyAnimatedShell eggShell = GetComponentInChildren<EggSunnyAnimatedShell>();
		eggShell.PlayAnimation();
	}
	
	/// <summary>
	/// Plaies the shell opening lower.
	/// </summary>
	private void PlayShellOpeningLower()
	{
		// Lowers the egg by half a unit toward the pan before the shell opens.
		transform.Translate(Vector3.up * -0.5f);
		EggSunnyAnimatedShell eggShell = GetComponentInChildren<EggSunnyAnimatedShell>();
		eggShell.PlayAnimation();
	}

	/// <summary>
	/// Plaies the renderer animation.
	/// </summary>
	private void PlayRendererAnimation(float speed)
	{
		InitializeRenderer();
		// play in air animation, whirling
		AnimationHelper.SetPlaySpeed(eggRenderer.animation, speed);
		eggRenderer.animation.Play();
	}

	private void ConstraintYRigidBodyInPan()
	{
		// Also pins the height, keeping the egg at one level in the pan.
		eggRenderer.rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionY;
	}

	/// <summary>
	/// Prepares the bake ingredient.
	/// 食材开始放入炉时的预处理
	/// </summary>
	public override void PrepareBakeIngredient()
	{
		IngredientBase parentObjectBase = transform.parent.GetComponent<IngredientBase>();
		parentObjectBase.transform.parent = null;
		parentObjectBase.transform.localScale = sizeInOven;

		parentObjectBase.transform.GetComponent<Drag3d>().enabled = false;
		parentObjectBase.GetComponent<Collider>().enabled = false;

		PlayShellOpening();

		// Short delay so the renderer appears after the shell starts cracking.
		Invoke("PrepareBakeAnimatedRenderer", 0.1f);
	}

	/// <summary>
	/// Preparels the bake animated renderer.
	/// </summary>
	private void PrepareBakeAnimatedRenderer()
	{
		InitializeRenderer();
		eggRenderer.ShowMesh();

		// Adds a Rigidbody without checking for one; calling this twice would fail to add a
		// second.
		eggRenderer.gameObject.AddComponent<Rigidbody>();
		eggRenderer.rigidbody.velocity = new Vector3(0f, 0f, 0f);

		eggRenderer.gameObject.collider.enabled = true;
		eggRenderer.gameObject.collider.isTrigger = false;

		// play whirling animations
		PlayRendererAnimation(1.5f);
	}

	/// <summary>
	/// Prepares the recycle ingredient.
	/// </summary>
	public virtual void PrepareRecycleIngredient()
	{
		InitializeRenderer();

		// add physic components
		eggRenderer.gameObject.AddComponent<Rigidbody>();
		eggRenderer.rigidbody.velocity = new Vector3(0f, 0f, 0f);
		eggRenderer.gameObject.collider.isTrigger = false;
	}

	/// <summary>
	/// Puts the ingredient in wok.
	/// </summary>
	public override void PutIngredientInTheWok()
	{
		PlayShellOpening();
		// prepare for physic operation in the wok
		Invoke("PreparePhysicForWok", 0.1f);
	}

	/// <summary>
	/// Preparels the physic for wok.
	/// </summary>
	private void PreparePhysicForWok()
	{
		InitializeRenderer();
		// create physic objects
		eggRenderer.ShowMesh();
		PlayRendererAnimation(0.5f);
		eggRenderer.gameObject.collider.isTrigger = false;

		BoxCollider renderCollider = eggRenderer.gameObject.GetComponent<BoxCollider>();
		Vector3 colliderSize = renderCollider.size;
		// Each collider axis is kept at least 0.03 in scaled size, e.g. localScale.x 0.5 gives a
		// minimum size.x of 0.06.
		if(colliderSize.x * eggRenderer.transform.localScale.x < 0.03f)
		{
			colliderSize.x = 0.03f / eggRenderer.transform.localScale.x;
		}
		if(colliderSize.y * eggRenderer.transform.localScale.y < 0.03f)
		{
			colliderSize.y = 0.03f / eggRenderer.transform.localScale.y;
		}
		if(colliderSize.z * eggRenderer.transform.localScale.z < 0.03f)
		{
			colliderSize.z = 0.03f / eggRenderer.transform.localScale.z;
		}
		renderCollider.size = colliderSize;

		// created egg cooked bubbles
		CreateBubble cookedEggBubbles = eggRenderer.gameObject.AddComponent<CreateBubble>();
		cookedEggBubbles.GenerateBubbles();

		// Physic script
		PhysicDrag3d physicChild = eggRenderer.gameObject.AddComponent<PhysicDrag3d>();
		PiecesInWokControl wokControl = eggRenderer.gameObject.AddComponent<PiecesInWokControl>();
		physicChild.normal = new Vector3(0f, 1f, 0f);
		// Stronger than the 1.0 used when frying.
		physicChild.maxPower = 1.2f;		// speed up, create more violent egg white boiling 

		// rigidbody of egg child
		Rigidbody rigidBody = eggRenderer.rigidbody;
		// The renderer may already hold a Rigidbody from an earlier step, so it is reused.
		if(rigidBody == null)
		{
			rigidBody = eggRenderer.gameObject.AddComponent<Rigidbody>();
		}
		rigidBody.useGravity = true;
		rigidBody.velocity = Vector3.zero;
	}
	#endregion
}
