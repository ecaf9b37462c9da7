using UnityEngine;

/// <summary>
/// Its Start and Update are empty, so the component acts only through its presence.
/// </summary>
public class CondimentFrontPoint : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
