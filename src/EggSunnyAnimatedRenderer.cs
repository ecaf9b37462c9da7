using UnityEngine;

/// <summary>
/// Groups the egg's visible meshes so they can be hidden or shown together.
/// </summary>
public class EggSunnyAnimatedRenderer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Hides the mesh.
	/// </summary>
	public void HideMesh()
	{
		// Includes inactive-state children that are active; the renderer on this object is covered
		// too.
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach(Renderer renderer in renderers)
		{
			renderer.enabled = false;
		}
	}

	/// <summary>
	/// Shows the mesh.
	/// </summary>
	public void ShowMesh()
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach(Renderer renderer in renderers)
		{
			renderer.enabled = true;
		}
	}
}
