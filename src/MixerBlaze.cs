using UnityEngine;

/// <summary>
/// Blades of the blender; they spin about their local up axis while rotating.
/// </summary>
public class MixerBlaze : MonoBehaviour {

	public float rotationSpeed = 1080f;
	private bool rotating = false;

	void Update () {
		if(rotating) {
			transform.Rotate(Vector3.up, rotationSpeed * Time.deltaTime);
		}
	}

	public void PlayRotation() {
		rotating = true;
	}

	public void StopRotation() {
		rotating = false;
	}
}
