using UnityEngine;

[RequireComponent (typeof(Renderer))]
[AddComponentMenu("Effects/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour
{
	public int queue = 1;
	public int[] queues;

	/// <summary>
	/// Writes to the shared material, so every object that uses that material gets this queue.
	/// </summary>
	protected void Start()
	{		
		// no valid shader we might keep the render queue from before
		if (!renderer || !renderer.sharedMaterial || queues == null) 
		{
			return;
		}
		
		renderer.sharedMaterial.renderQueue = queue;
	}	
}
