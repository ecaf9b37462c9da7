/*
 * Once started, adds a sine-based offset to the layer's position every frame, so the layer sways
 * along the range axes.
 */
using UnityEngine;

public class FloatingBackground : MonoBehaviour
{
	[SerializeField]
	private GameObject layer;
	[SerializeField]
	private float speed;
	[SerializeField]
	private Vector3 range;
	private bool started;
	
	public void StartAnimate()
	{
		started = true;
	}
	
	private void Update()
	{
		if (started)
		{
			Float();
		}
	}
	private void Float()
	{
		float val = Mathf.Sin(Time.time * speed);
		Vector3 move = new Vector3(val * range.x, val * range.y, val * range.z);
		
		// The offset is added rather than assigned, so each frame's move builds on the last and
		// depends on frame rate.
		layer.transform.position += move;
	}
}
