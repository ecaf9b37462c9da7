/*
 * Plays a burst of sparks, meaning the child particle system plus the child audio source when it
 * has a clip. It raises OnStartSparks, then stops the particles after duration seconds and raises
 * OnStopSparks. The component's camera is switched off in Start and can be toggled by the two
 * camera methods.
 */
using UnityEngine;

public class AreaSparks : MonoBehaviour {
	
	

	public delegate void AreaSparksHandler(AreaSparks sparks);

	public event AreaSparksHandler OnStartSparks;
	public event AreaSparksHandler OnStopSparks;

	private AudioSource sound;
	private ParticleSystem particles;
	
	public float duration = 3f;
	
	void Start () {
		sound = GetComponentInChildren<AudioSource>();
		particles = GetComponentInChildren<ParticleSystem>();
		
		DeactivateCamera();
	}
	
	public void ActivateCamera(){
		camera.enabled = true;
	}
	
	public void DeactivateCamera(){
		camera.enabled = false;
	}
	
	public void StartSparks(){
		if(sound.clip != null){
			sound.Play();
		}
		particles.Play();
		
		InvokeStopSparks();
		// dispatch
		if(OnStartSparks != null){
			OnStartSparks(this);
		}
	}
	
	/// <summary>
	/// Cancelling any pending stop first means a second StartSparks during a burst restarts the
	/// countdown from its full duration. A duration of zero or less schedules nothing, so the
	/// sparks run until StopSparks is called.
	/// </summary>
	private void InvokeStopSparks(){
		if(duration > 0){
			CancelInvoke("StopSparks");
			Invoke("StopSparks", duration);
		}
	}
	
	/// <summary>
	/// Only the particles are stopped here, and any sound already playing is left to finish on its
	/// own.
	/// </summary>
	public void StopSparks(){
		particles.Stop();
		// dispatch
		if(OnStopSparks != null){
			OnStopSparks(this);
		}
	}
}
