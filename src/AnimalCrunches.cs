/*
 * Plays the particle system assigned in the Inspector whenever PlayCrunches is called.
 */
using UnityEngine;

public class AnimalCrunches : MonoBehaviour {

    public Material[] crunchesMaterial;
    private ParticleSystem[] crunchesParticles;

    [SerializeField]
    private ParticleSystem particles;

    public void PlayCrunches(Material[] crunchMaterial)
    {
		particles.Play ();
    }
}
