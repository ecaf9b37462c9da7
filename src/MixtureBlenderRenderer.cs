using UnityEngine;

/// <summary>
/// This is a marker type, used to find the blender's animated child.
/// </summary>
public class MixtureBlenderRenderer : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
