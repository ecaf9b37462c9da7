using UnityEngine;

/// <summary>
/// Holds the smoke shown during an egg's state change.
/// </summary>
public class EggTransitionSmoke : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Plaies the smoke effect.
	/// </summary>
	public void PlaySmokeEffect()
	{
		// Plays only the first particle system found in children.
		GetComponentInChildren<ParticleSystem>().Play();
	}
}
