using UnityEngine;

public class TurnOffOilControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// True plays the child particle system, false stops it.
	/// </summary>
	public void PlayOilParticle(bool flag){
		ParticleSystem ps = GetComponentInChildren<ParticleSystem>();
		if(!flag){
			ps.Stop();
			return;
		}
		ps.Play();
	}
}
