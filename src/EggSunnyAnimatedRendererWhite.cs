using UnityEngine;

/// <summary>
/// Marker component for the egg white renderer.
/// </summary>
public class EggSunnyAnimatedRendererWhite : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
