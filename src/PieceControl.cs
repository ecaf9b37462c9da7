using UnityEngine;

/// <summary>
/// Put on a flat piece (omelette juice, flat mixture) frying in the pan: the piece may be dragged
/// around but is held inside the pan, within maxDistance of the pan's ingredient position.
/// </summary>
public class PieceControl : MonoBehaviour {

	public float maxDistance = 0.3f;
	private Transform panCenter;

	void Start () {
		FryingPanUtensil fryingPan = CookingSceneObjectHelper.GetInstance().GetFryingPanScene();
		if(fryingPan != null) {
			panCenter = fryingPan.transform.FindChild("ingredientPosition");
		}
	}

	void LateUpdate () {
		if(panCenter == null) {
			return;
		}
		Vector3 offset = transform.position - panCenter.position;
		offset.y = 0f;
		if(offset.magnitude > maxDistance) {
			Vector3 held = panCenter.position + offset.normalized * maxDistance;
			transform.position = new Vector3(held.x, transform.position.y, held.z);
			if(rigidbody != null) {
				rigidbody.velocity = Vector3.zero;
			}
		}
	}
}
