using UnityEngine;

/// <summary>
/// Put on each piece of an ingredient held against the grater: the piece wears away as it is
/// grated, down to minimumSize of its size.
/// </summary>
public class GrattableBehavior : MonoBehaviour {

	public float minimumSize = 0.2f;
	private Vector3 originalScale;

	void Awake () {
		originalScale = transform.localScale;
	}

	/// <summary>
	/// progress runs from 0 (whole) to 1 (grated as far as it goes).
	/// </summary>
	public void Gratt(float progress) {
		transform.localScale = Vector3.Lerp(originalScale, originalScale * minimumSize, Mathf.Clamp01(progress));
	}

	/// <summary>
	/// Ends the grating close-up: the rubbing surface is switched off and the grater goes back.
	/// </summary>
	public void FinishGratterScene() {
		CookingSceneObjectHelper.GetInstance().GetGratterMotion().collider.enabled = false;
		CookingSceneObjectHelper.GetInstance().GetGratterPosition().ResetGratter();
	}
}
