using UnityEngine;

/// <summary>
/// Holds a public empty flag that is reset to true on start.
/// </summary>
public class SlotInFridge : MonoBehaviour {

	public bool isEmpty;

	// Use this for initialization
	void Start () {
		isEmpty = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
