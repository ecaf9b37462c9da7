/*
 * Shows the bottle pour as a tk2d sprite animation that stays hidden until needed. A pour plays a
 * start clip; when that completes, it switches to a running clip and starts the sound. Ending
 * plays an end clip and stops the sound. The sprite is then hidden and the bottle tilted back,
 * both from the clip's completion delegate and from a timer of the clip's length.
 */
using UnityEngine;

public class BottleCondimentFlow : BottleCondiment 
{
	tk2dAnimatedSprite fluidAnimation;
	
	protected override void Start () 
	{
		base.Start();		
		fluidAnimation = GetComponentInChildren<tk2dAnimatedSprite>();
		fluidAnimation.GetComponent<Renderer>().enabled = false;
	}		
	
	protected override void StartPourEffect() 
	{
		StartFluid();
	}
	
	protected void StartFluid()
	{
		// A new pour before the last end clip is over keeps its flow: that pour's cleanup is dropped.
		CancelInvoke("StopFluidAnimationAndReverseBottle");
		if (fluidAnimation == null)
			fluidAnimation = GetComponentInChildren<tk2dAnimatedSprite>();	
		fluidAnimation.GetComponent<Renderer>().enabled = true;
		fluidAnimation.Play("flowstart");
		// Resetting the frame restarts the start clip from its first frame even if it was
		// mid-play.
		fluidAnimation.SetFrame(0);
		fluidAnimation.clipId = 0;
		// The completion delegate is replaced for each clip, so it decides what follows whichever
		// clip is playing now.
		fluidAnimation.animationCompleteDelegate = PlayRepeatedFluid;
	}

	private void PlayRepeatedFluid(tk2dAnimatedSprite sprite, int spriteID)
	{
		fluidAnimation.Stop();
		fluidAnimation.Play("flowrunning");
		
		PlaySound();
	}
	
	protected override void StopPourEffect ()
	{
		fluidAnimation.Stop();
		fluidAnimation.Play("flowend");
		fluidAnimation.animationCompleteDelegate = StopFluidAnimation;
		// ClipTimeSeconds is read after Play, so the timer matches the end clip's length, and
		// cleanup runs from the timer even if the completion delegate is not raised.
		float clipDuration = fluidAnimation.ClipTimeSeconds;
		Invoke("StopFluidAnimationAndReverseBottle", clipDuration);
		StopSound();
	}
	
	private void StopFluidAnimation(tk2dAnimatedSprite sprite, int spriteID)
	{
		StopFluidAnimationAndReverseBottle();
	}
	
	private void StopFluidAnimationAndReverseBottle()
	{
		fluidAnimation.Stop();
		fluidAnimation.GetComponent<Renderer>().enabled = false;
		ReverseBottleBack();
	}
	
	private void PlaySound()
	{
		AudioSource sound = transform.GetComponentInChildren<AudioSource>();
		if (sound != null)
		{
			if(sound.isPlaying == false)
				sound.Play();
		}
		else
		{
			Debug.Log(gameObject.name + " doesnt have sounds");
		}
	}
	
	private void StopSound()
	{
		AudioSource sound = transform.GetComponentInChildren<AudioSource>();
		if (sound != null)
		{
			sound.Stop();
		}
	}
}
