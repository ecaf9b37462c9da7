using UnityEngine;

/// <summary>
/// Smoke over the frying pan: a burst when the heat first comes on, then a steady smoke while it
/// stays on.
/// </summary>
public class SmokeControl : MonoBehaviour {

	public ParticleSystem burstSmoke;
	public ParticleSystem loopSmoke;

	void Start () {
		burstSmoke.Stop();
		loopSmoke.Stop();
	}

	public void PlayBurstSmoke() {
		burstSmoke.Play();
	}

	public void PlayLoopSmoke() {
		loopSmoke.Play();
	}

	public void StopSmoke() {
		loopSmoke.Stop();
	}
}
