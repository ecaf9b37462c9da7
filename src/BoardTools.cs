/*
 * Finds the knife, the grater and a red cross sprite among its children and switches the tools'
 * colliders and the cross on or off. Both tools start inert with the cross hidden until
 * ActivateTools is called. A refused grater touch plays the grater's animation with the tools off,
 * then turns them back on one second later.
 */
using UnityEngine;

public class BoardTools : MonoBehaviour {

	private Knife knife;
	private Gratter gratter;
	private tk2dSprite redCross;
	// Use this for initialization
	void Start () {
		knife =  GetComponentInChildren<Knife>();
		gratter = GetComponentInChildren<Gratter>();
		redCross = GetComponentInChildren<tk2dSprite>();
		HideCrossOnGratter();
		DesactivateTools();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void DesactivateTools() {
		knife.collider.enabled = false;
		gratter.collider.enabled = false;
	}

	public void ActivateTools() {
		knife.collider.enabled = true;
		gratter.collider.enabled = true;
	}

	public void DisplayCrossOnGratter() {
		redCross.gameObject.SetActive(true);
	}

	public void HideCrossOnGratter() {
		redCross.gameObject.SetActive(false);
	}

	public void PlayRedCrossAnimation() {
		DesactivateTools();
		GetComponentInChildren<Gratter>().animation.Play();
		// Calls StopRedCrossAnimation by name after one second, so renaming that method stops the
		// tools from being re-enabled.
		Invoke("StopRedCrossAnimation",1f);
	}

	private void StopRedCrossAnimation() {
		GetComponentInChildren<Gratter>().animation.Stop();
		ActivateTools();
	}
}
