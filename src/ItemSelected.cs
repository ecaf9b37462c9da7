using UnityEngine;

/// <summary>
/// Empty marker component added to the condiment table.
/// </summary>
public class ItemSelected : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	private void OnTouch(){
	}
	private void OnTouchRelease(){
	}
}
