using UnityEngine;

/// <summary>
/// Put on each piece of an ingredient in the blender: while the blades turn, the piece is carried
/// round the jug's axis.
/// </summary>
public class IngredientInMixer : MonoBehaviour {

	public float turnSpeed = 360f;
	private Mixer mixer;

	void Start () {
		mixer = UnityObjectHelper.FindObjectByType<Mixer>();
	}

	void Update () {
		if(mixer != null && mixer.IsMixing()) {
			transform.RotateAround(mixer.transform.position, Vector3.up, turnSpeed * Time.deltaTime);
		}
	}
}
