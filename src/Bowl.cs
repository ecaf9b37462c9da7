/*
 * Pins the object to the world rotation it had at Start, resetting it every frame to undo rotation
 * from physics or parent movement.
 */
using UnityEngine;

public class Bowl : MonoBehaviour
{
	private Quaternion startRotation;

	private void Start()
	{
		startRotation = transform.rotation;
	}

	private void Update()
	{
		RemainQuaternion();
	}

	private void RemainQuaternion()
	{
		transform.rotation = startRotation;
	}
}
