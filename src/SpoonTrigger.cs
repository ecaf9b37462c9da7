using UnityEngine;

public class SpoonTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Plays the animation on the "SpoonAnimation" child when touched.
	/// </summary>
	void OnTouch(){
		transform.FindChild("SpoonAnimation").animation.Play();
	}
}
