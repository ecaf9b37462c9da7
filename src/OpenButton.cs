using UnityEngine;

/// <summary>
/// Receives touches but takes no action.
/// </summary>
public class OpenButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTouch() {
	}
}
