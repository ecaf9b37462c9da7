/*
 * Gives a bubble effect a lifecycle driven by the child tk2dAnimatedSprite's clip-complete
 * callback. Appear plays "Appear" and then starts emitting one particle at a time. Disappear plays
 * "Disappear" and then destroys the whole GameObject. Awake caches both components, so Appear and
 * Disappear must not be called before Awake.
 */
using UnityEngine;

public class Bubbles : MonoBehaviour {
	
	tk2dAnimatedSprite animatedSprite;
	ParticleSystem particleSystem;
	float surface;
	bool disappearing = false;
	
	void Awake()
	{
		animatedSprite = this.GetComponentInChildren<tk2dAnimatedSprite>();
		particleSystem = this.GetComponent<ParticleSystem>();
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void Appear()
	{
		animatedSprite.Play(animatedSprite.GetClipIdByName("Appear"));
		// The delegate is assigned after Play. Assigning a new delegate replaces the one before
		// it, so Disappear's SelfDestroy overrides this callback.
		animatedSprite.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(StartRandomBubblesEmission);
	}

	public void Disappear()
	{
		this.disappearing = true;
		animatedSprite.Play(animatedSprite.GetClipIdByName("Disappear"));
		animatedSprite.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(SelfDestroy);
	}
	
	private void SelfDestroy(tk2dAnimatedSprite sprite, int clipId)
	{
		Destroy(this.gameObject);
	}

	private void StartRandomBubblesEmission(tk2dAnimatedSprite sprite, int clipId)
	{
		RandomBubblesEmission();
	}
	
	
	private void RandomBubblesEmission()
	{
		float TimeToTake = Random.Range(1f, 2f);
		// EmitBubbles calls back into this method, so emission repeats with a fresh random 1–2
		// second gap until the object is destroyed.
		Invoke("EmitBubbles", TimeToTake);
	}

	private void EmitBubbles()
	{
		int NumParticles = 1;
		particleSystem.Emit( NumParticles);
		RandomBubblesEmission();
	}
	
	
	public bool isDisappearing
	{
		get { return disappearing; }
	}
}
