/*
 * Adds a particle stream to the bottle pour. The child particle system is stopped at start and
 * played with the sound when a pour begins. When the pour ends the particles stop and the bottle
 * tilts back.
 */
using UnityEngine;

	public class BottleCondimentDrop : BottleCondiment 
	{
		ParticleSystem fluidParticle;
		
		protected override void Start () 
		{
			base.Start();
			fluidParticle = GetComponentInChildren<ParticleSystem>();
			fluidParticle.Stop();
		}
		
		protected override void StartPourEffect ()
		{
			StartFluid ();
		}

		protected void StartFluid ()
		{
			fluidParticle.Play();
			PlaySound();
		}
		
		protected override void StopPourEffect ()
		{
			fluidParticle.Stop();
			ReverseBottleBack();
			StopSound();
		}
		
		private void PlaySound()
		{
			AudioSource sound = transform.GetComponentInChildren<AudioSource>();
			if (sound != null)
			{
				// Play is skipped when the clip is already playing, so a repeated start doesn't
				// restart it.
				if (sound.isPlaying == false)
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
