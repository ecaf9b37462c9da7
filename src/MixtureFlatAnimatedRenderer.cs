using UnityEngine;

/// <summary>
/// This is a marker type used to find the flat animated child.
/// </summary>
public class MixtureFlatAnimatedRenderer : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
