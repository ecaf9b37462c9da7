/*
 * Plays an animal's emotion effects: particle bursts, a delayed spicy sound, and a saliva sprite
 * that is visible only while it animates. Start must run before PlayFlowersEmotion, because Start
 * caches the confetti's child particle systems.
 */
using UnityEngine;

public class Animal2DEmotionManager : MonoBehaviour 
{
	public ParticleSystem burp;
	public ParticleSystem fire;
	public GameObject confetti;
	
	public tk2dAnimatedSprite saliva;
	
	public AudioSource spicySound;
	public AudioSource flowerSound;
	
	ParticleSystem[] particles;
	
	void Start() 
	{
		saliva.renderer.enabled = false;
		particles = confetti.GetComponentsInChildren<ParticleSystem>();
	}
	
	public void PlayBurpEmotion()
	{
		if (!burp.isPlaying) burp.Play();
	}
	
	public void PlayFireEmotion()
	{
		if (!fire.isPlaying)
		{
			fire.Play();
			// The spicy sound follows 2 seconds later. The isPlaying guard keeps repeated calls
			// from queuing more sounds.
			Invoke("PlaySpicySound", 2f);
		}
	}
	
	void PlaySpicySound()
	{
		spicySound.Play();	
	}
	
	public void PlayFlowersEmotion()
	{	
		foreach(ParticleSystem particles in this.particles)
		{
			if (!particles.isPlaying)
			{
				flowerSound.Play();
				particles.Play();
			}
		}		
	}
	
	public void PlaySalivaEmotion()
	{
		if (!saliva.isPlaying())
		{
			saliva.renderer.enabled = true;
			saliva.Play();
		}		
	}
	
	public void StopSalivaEmotion()
	{
		if (saliva.isPlaying())
		{
			saliva.renderer.enabled = false;
			saliva.Stop();
		}
	}
}
