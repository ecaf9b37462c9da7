using UnityEngine;

/// <summary>
/// Put on each piece of an ingredient frying in the pan. When the pan is tossed, SimulateCook
/// throws the piece up with the given force; a piece is thrown again only after it had time to
/// land (tossInterval seconds).
/// </summary>
public class PiecesBehaviourInFryingPan : MonoBehaviour {

	public float tossInterval = 0.5f;
	private float nextTossTime = 0f;

	public void SimulateCook(int x, int y, int z) {
		if(rigidbody == null || Time.time < nextTossTime) {
			return;
		}
		rigidbody.AddForce(new Vector3(x, y, z));
		nextTossTime = Time.time + tossInterval;
	}
}
