/*
 * Handles an ingredient placed in the wok, working on the child MixtureWokRenderer. Reset removes
 * the rigidbody and makes the collider a trigger. PutIngredientInTheWok makes it a solid,
 * gravity-driven body with drag, wok-control and bubble components. WokSimulateCook then tosses it
 * through PiecesInWokControl.
 */
using UnityEngine;

public class MixtureWok : IMixtureStateModel {

	MixtureWokRenderer mixtureRenderer;

	// Use this for initialization
	void Start () {
		mixtureRenderer = GetComponentInChildren<MixtureWokRenderer>();
	}

	void InitializeRenderer()
	{
		if(mixtureRenderer == null)
		{
			mixtureRenderer = GetComponentInChildren<MixtureWokRenderer>();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// After this the renderer has no Rigidbody. PutIngredientInTheWok checks for that and adds a
	/// new one.
	/// </summary>
	public override void ResetIngredientComponents()
	{
		InitializeRenderer();
		Destroy(mixtureRenderer.rigidbody);
		mixtureRenderer.gameObject.collider.isTrigger=true;
	}
	public override void ConcentratePiecesInOnePoint()
	{
		InitializeRenderer();
		mixtureRenderer.transform.localPosition = Vector3.zero;
	}
	/// <summary>
	/// Does not call InitializeRenderer, so the renderer must already be cached. Each box axis is
	/// widened so that size times local scale is at least 0.03. For example, size.x 0.01 at scale 2
	/// gives 0.02, so size.x becomes 0.015 and the scaled size becomes 0.03.
	/// </summary>
	public override void PutIngredientInTheWok()
	{

		mixtureRenderer.gameObject.collider.isTrigger=false;
		BoxCollider boxCollider = mixtureRenderer.gameObject.GetComponent<BoxCollider>();
		Vector3 size = boxCollider.size;

		if(size.x * mixtureRenderer.transform.localScale.x < 0.03f)
		{
			size.x = (0.03f/mixtureRenderer.transform.localScale.x);
		}
		if(size.y * mixtureRenderer.transform.localScale.y < 0.03f)
		{
			size.y = (0.03f/mixtureRenderer.transform.localScale.y);
		}
		if(size.z * mixtureRenderer.transform.localScale.z < 0.03f)
		{
			size.z = (0.03f/mixtureRenderer.transform.localScale.z);
		}
		boxCollider.size = size;


		PhysicDrag3d physicDrag3d = mixtureRenderer.gameObject.AddComponent("PhysicDrag3d") as PhysicDrag3d;
		PiecesInWokControl piecesControl = mixtureRenderer.gameObject.AddComponent(typeof(PiecesInWokControl)) as PiecesInWokControl;
		physicDrag3d.normal = new Vector3(0,1,0);
		physicDrag3d.maxPower = 1.2f;
		CreateBubble createBubble = mixtureRenderer.gameObject.AddComponent (typeof(CreateBubble)) as CreateBubble;
		createBubble.GenerateBubbles ();
		Rigidbody rigidbody = mixtureRenderer.rigidbody;
		if (rigidbody == null) {
			rigidbody = mixtureRenderer.gameObject.AddComponent(typeof(Rigidbody)) as Rigidbody;
		}
		rigidbody.useGravity = true;
		rigidbody.velocity = Vector3.zero;
		PlayRendererAnimation(0);
	}



	/// <summary>
	/// Only acts if PutIngredientInTheWok has added PiecesInWokControl. The x and z arguments are
	/// random integers from -50 to 49, and the middle argument is fixed at 200.
	/// </summary>
	public virtual void WokSimulateCook()
	{
		PiecesInWokControl pieceInWokControl = mixtureRenderer.transform.GetComponent("PiecesInWokControl") as PiecesInWokControl;
		if(pieceInWokControl!=null)
		{
			pieceInWokControl.SimulateCook(Random.Range(-50, 50), 200, Random.Range(-50, 50));
		}
	}
	
	private void PlayRendererAnimation(float speed)
	{
		InitializeRenderer();
		AnimationHelper.SetPlaySpeed(mixtureRenderer.animation,speed);
		mixtureRenderer.animation.Play();
	}
}
