using UnityEngine;

public class ItemSelectedInBowl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Touch and release are not handled.
	/// </summary>
	void OnTouch()
	{
		
	}
	
	void OnTouchRelease()
	{
	}
}
