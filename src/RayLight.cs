/*
 * Sets the first child renderer's material "_Multiplier" to a value mapped linearly between
 * multiplierMin and multiplierMax.
 */
using UnityEngine;

public class RayLight : MonoBehaviour {
	public float multiplierMin;
	public float multiplierMax = 0.3f;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void SetIntensity(float intensity){
		// An intensity of 0.5 with a min of 0 and a max of 0.3 gives 0.15. Values outside 0..1
		// extrapolate past the range.
		GetComponentInChildren<Renderer>().material.SetFloat("_Multiplier", multiplierMin + intensity * (multiplierMax - multiplierMin));
	}
}
