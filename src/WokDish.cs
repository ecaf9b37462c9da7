using UnityEngine;

public class WokDish : DishBase {

	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Plays the first particle system found among the children.
	/// </summary>
	public void StartSmokeParticle(){
		GetComponentInChildren<ParticleSystem>().Play();
	}
}
