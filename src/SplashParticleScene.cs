/*
 * Holds a child camera that renders splash particles. Start discards its render texture, then one
 * second later runs the camera for half a second; ActivateCamera and DeactivateCamera let the
 * mixer toggle it.
 */
using UnityEngine;

public class SplashParticleScene : MonoBehaviour 
{
	private Camera particleCamera;
	// Use this for initialization
	void Start () 
	{
		particleCamera = GetComponentInChildren<Camera>();
		particleCamera.targetTexture.DiscardContents();
		Invoke("CleanTexture", 1.0f);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	private void CleanTexture()
	{
		ActivateCamera();
		Invoke("DeactivateCamera", 0.5f);
	}
	
	public void ActivateCamera()
	{
		particleCamera.enabled = true;
	}
	
	public void DeactivateCamera()
	{
		particleCamera.enabled = false;
	}
}
