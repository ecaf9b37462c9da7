using UnityEngine;

/// <summary>
/// Yolk piece carried as a child of an egg white.
/// </summary>
public class EggSunnyYellow : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void UpdateCenter()
	{
	}

	/// <summary>
	/// Resets the components.
	/// </summary>
	public void ResetComponents()
	{
		Component[] components = transform.GetComponents<Component>();
		foreach(Component component in components)
		{
			bool isTransform = component is Transform;
			bool isRenderer = component is MeshFilter || component is MeshRenderer;
			bool isSelf = component is EggSunnyYellow;
			// Keeps only transform, mesh and this script; colliders and Rigidbodies are removed.
			if(isTransform || isRenderer || isSelf)
			{
				continue;
			}
			DestroyImmediate(component);
		}
	}
}
