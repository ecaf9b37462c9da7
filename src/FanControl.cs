/*
 * Spins the FanLeaves child about its local Z axis while the fan is on, and starts or stops the
 * child audio when the fan is switched.
 */
using UnityEngine;

public class FanControl : MonoBehaviour {
	private bool isOn;
	private GameObject FanLeaves;
	public float angle;

	// Use this for initialization
	void Start () {
		isOn = false;
		FanLeaves = transform.FindChild ("FanLeaves").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		// The angle is applied once per frame rather than scaled by time, so the spin speed
		// depends on the frame rate.
		if (isOn)
			FanLeaves.transform.localRotation = Quaternion.AngleAxis(angle, new Vector3(0, 0, 1)) * FanLeaves.transform.localRotation;

		
	}

	public void TurnOn(){
		isOn = true ;
		AudioSource aduioSource = GetComponentInChildren<AudioSource>();
		aduioSource.Play ();
	}

	public void TurnOff(){
		isOn = false;
		GetComponentInChildren <AudioSource>().Stop();
	}
}
