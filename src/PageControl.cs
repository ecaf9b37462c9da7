using UnityEngine;

/// <summary>
/// ID selects this page's vertical band in the container layout.
/// </summary>
public class PageControl : MonoBehaviour {

	public int ID;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
