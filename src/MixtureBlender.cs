/*
 * Drives the blender state model of a mixture: preparing it for mixing straightens the parent
 * ingredient's rotation, adds an IngredientInMixer to the renderer child, and starts both
 * animations, speeding the renderer's clip up shortly after.
 */
using UnityEngine;

public class MixtureBlender : IMixtureStateModel
{
	private MixtureBlenderRenderer mixtureRenderer = null;
	// Use this for initialization
	void Start ()
	{
		
		mixtureRenderer = this.GetComponentInChildren<MixtureBlenderRenderer>();
		
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// Public methods can run before Start, so each one fetches the renderer here if it is still
	/// unset.
	/// </summary>
	private void InitializeRenderer()
	{
		if (mixtureRenderer == null)
		{
			mixtureRenderer = this.GetComponentInChildren<MixtureBlenderRenderer>();
		}
	}
	
	public override void ConcentratePiecesInOnePoint ()
	{
		InitializeRenderer();
		
		mixtureRenderer.transform.localPosition = new Vector3(0, 0, 0);
	}
	
	public override void PrepareMixIngredient ()
	{
		InitializeRenderer();
		
		IngredientBase ingredientBase = this.transform.parent.GetComponent<IngredientBase>();
		ingredientBase.transform.rotation = Quaternion.identity;
		PrepareRenderer();
		PlayAnimations ();		
	}
	
	private void PrepareRenderer ()
	{
		InitializeRenderer();
		
		mixtureRenderer.gameObject.AddComponent<IngredientInMixer>();	
	}
	
	private void PlayAnimations ()
	{
		InitializeRenderer();
		
		// After 0.6 seconds PlayMixtureExpand sets the renderer clip to 1.5 times speed; this
		// string must match that method's name.
		base.Invoke("PlayMixtureExpand", 0.6f);
		mixtureRenderer.animation.Play();
		this.animation.Play();
	}	
	
	private void PlayMixtureExpand ()
	{
		AnimationHelper.SetPlaySpeed(mixtureRenderer.animation, 1.5f);
	}	
	
	public override void StopPhysicForMixIngredient ()
	{

	}	
}
