using UnityEngine;

/// <summary>
/// A finger pressing or leaving the screen, as the input detectors report it. source is the
/// detector whose collider the finger pressed, or null when it pressed nothing that listens.
/// </summary>
public class UnityInputDetectorTouch
{
	public int fingerId;
	public Vector2 position;
	public UnityInputDetectorBehaviour source;

	public UnityInputDetectorTouch(int fingerId, Vector2 position, UnityInputDetectorBehaviour source)
	{
		this.fingerId = fingerId;
		this.position = position;
		this.source = source;
	}
}
