/*
 * Runs a child particle system for floating bubbles. It starts cleared and stopped, and its
 * emission rate equals the boiling degree.
 */
using UnityEngine;

public class FloatingBubble : MonoBehaviour {

    ParticleSystem bubbleParticleSystem;

    void Start ()
    {
        bubbleParticleSystem = GetComponentInChildren<ParticleSystem>();
        StopParticleSystem();
    }
	
	void Update () {
	
	}

    public void StartParticleSystem()
    {
        bubbleParticleSystem.Play();
    }

    public void StopParticleSystem()
    {
        bubbleParticleSystem.Clear();
        SetBoilingDegree(0);
        bubbleParticleSystem.Stop();
    }

    public void SetBoilingDegree(float degree)
    {
        bubbleParticleSystem.emissionRate = degree *1;
    }

}
