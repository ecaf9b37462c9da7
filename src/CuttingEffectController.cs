/*
 * Plays one cut effect at a given point, tinting the juice, splash and trace particles with the
 * ingredient colour. It randomly adds one of two trace particles. Stop and IsPlaying reuse the
 * stored index so they address the same trace.
 */
using UnityEngine;

public class CuttingEffectController : MonoBehaviour {
	
	public ParticleSystem juiceParticle;
	public ParticleSystem splashParticle;
	public ParticleSystem[] traceParticles;
	private int randomTraceIndex = -1;

	public void Play(Vector3 position, Vector3 slideDirection, Color color) {
		// put the gameobject (attach the particlesystem) to the position
		transform.position = position;
		juiceParticle.renderer.material.SetColor("_AddColor",color);
		foreach(ParticleSystem p in traceParticles) {
			p.renderer.material.SetColor("_AddColor",color);
		}
		splashParticle.renderer.material.SetColor("_AddColor",color);
		splashParticle.emissionRate = UnityEngine.Random.Range(10f,20f);
		juiceParticle.Play();
		// The integer Range(-10,20) returns -10..19, so 20 of 30 draws add a trace. index % 2
		// picks traceParticles[0] or [1], and in that case the splash rate is fixed at 10 instead
		// of a random value between 10 and 20.
		randomTraceIndex = UnityEngine.Random.Range(-10,20);
		if(randomTraceIndex>=0) {
			traceParticles[randomTraceIndex%2].Play();
			splashParticle.emissionRate = 10f;
		}
		splashParticle.Play();
	}

	public void Stop() {
		juiceParticle.Stop();
		if(randomTraceIndex>=0)
			traceParticles[randomTraceIndex%2].Stop();
		splashParticle.Stop();
	}

	public bool IsPlaying() {
		bool isPlaying = false;
		if(juiceParticle.isPlaying) {
			isPlaying = true;
		}
		if(splashParticle.isPlaying) {
			isPlaying = true;
		}
		if(randomTraceIndex>=0 && traceParticles[randomTraceIndex%2].isPlaying) {
			isPlaying = true;
		}
		return isPlaying;
	}
}
