/*
 * Drives all child smoke particle systems as one: they are stopped at start and played when
 * cooking begins, emitting 8 per second per unit of degree.
 */
using UnityEngine;

public class PotSmoke : MonoBehaviour {

    ParticleSystem[] smokeParticle;

	void Start ()
    {
        smokeParticle = GetComponentsInChildren<ParticleSystem>();
        foreach(ParticleSystem ps  in smokeParticle)
        {
            ps.Stop();
        }
	}
	
	void Update () {
	
	}

    public void Play()
    {
        foreach (ParticleSystem ps in smokeParticle)
        {
            ps.Play();
        }
    }

    public void Stop()
    {
        // Emission drops to zero before stopping, so a later Play emits nothing until the degree
        // is pushed again.
        UpdateSmokeState(0);
        foreach (ParticleSystem ps in smokeParticle)
        {
            ps.Stop();
        }
    }

    public void UpdateSmokeState(float boilingDegree)
    {
        foreach (ParticleSystem ps in smokeParticle)
        {
            ps.emissionRate = boilingDegree * 8;
        }
    }

}
