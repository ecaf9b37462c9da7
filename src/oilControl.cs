/*
 * Starts or stops every particle system under this object together.
 */
using UnityEngine;

public class oilControl : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayOilParticle(bool flag)
    {
        // Children are looked up on each call, so systems added later are included.
        ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem particle in particles)
        {
            // false stops every child system; true plays them all.
            if (!flag)
            {
                particle.Stop();
            }
            else
            {
                particle.Play();
            }
        }
    }
}
