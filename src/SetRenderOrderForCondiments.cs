/*
 * Two seconds after Start, a non-zero queue is written into the shared material's render queue,
 * which affects every renderer sharing that material.
 */
using UnityEngine;
using System.Collections;

public class SetRenderOrderForCondiments : MonoBehaviour
{
	public int queue;
	
	void Start () 
	{
		if(queue != 0)
			Invoke("SetRenderQueue", 2);
	}

	IEnumerator SetRenderQueueCoroutine()
	{
		yield return null;
		
		if(queue != 0)
			SetRenderQueue();
	}
	
	void SetRenderQueue()
	{
		if(renderer != null)
			renderer.sharedMaterial.renderQueue = queue;	
	}
}
