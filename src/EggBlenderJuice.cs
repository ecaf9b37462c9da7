/*
 * Drives the blender juice look of the egg through a child MixtureBlenderRenderer, which is found
 * in Start or later by InitializeRenderer. PrepareMixIngredient levels the parent ingredient's
 * rotation, adds an IngredientInMixer to the renderer, and then resets and starts both the
 * renderer's animation and this object's animation.
 */
using UnityEngine;

public class EggBlenderJuice : IEggStateModel
{
	private MixtureBlenderRenderer mixtureRenderer;
	
	// Use this for initialization
	void Start ()
	{
		mixtureRenderer = GetComponentInChildren<MixtureBlenderRenderer>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	private void InitializeRenderer(){
		if(mixtureRenderer == null){
			mixtureRenderer = GetComponentInChildren<MixtureBlenderRenderer>();
		}
	}
	
	public override void ConcentratePiecesInOnePoint ()
	{
		InitializeRenderer();
		mixtureRenderer.transform.localPosition = new Vector3(0,0,0);
		
	}
	
	public override void PrepareMixIngredient ()
	{
		InitializeRenderer();
		IngredientBase parentIgredient = transform.parent.GetComponent<IngredientBase>();
		parentIgredient.transform.rotation = Quaternion.identity;
		PrepareRenderer();
		PlayAnimations();
	}
	
	private void PrepareRenderer(){
		InitializeRenderer();
		mixtureRenderer.gameObject.AddComponent<IngredientInMixer>();
	}
	
	private void PlayAnimations()
	{
		// Rewind, Sample and Stop pose the renderer at its first frame before it plays again.
		mixtureRenderer.animation.Rewind();
		mixtureRenderer.animation.Sample();
		mixtureRenderer.animation.Stop();
		InitializeRenderer();
		// After 0.6 seconds PlayMixtureExpand, called by name, raises the mixture animation speed
		// to 1.5.
		Invoke("PlayMixtureExpand",0.6f);
		mixtureRenderer.animation.Play();
		animation.Play();
	}
	
	private void PlayMixtureExpand(){
		AnimationHelper.SetPlaySpeed(mixtureRenderer.animation,1.5f);
	}
	
	public override void StopPhysicForMixIngredient ()
	{
	}
	
}
