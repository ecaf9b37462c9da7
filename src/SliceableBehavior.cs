using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Put on each piece of an ingredient on the cutting board. CuttingHandler passes every knife swipe
/// step to the pieces, least cut first (cuttingDepth: how many cuts made this piece); a step that
/// crosses a piece splits it with a plane along the swipe, seen from the camera. The ingredient
/// counts its slices; the Done button shows after the first cut and the board ends the cutting at
/// the ingredient's maximumSliceNumber.
/// </summary>
public class SliceableBehavior : MonoBehaviour {

	public int cuttingDepth = 0;
	public float separationForce = 20f;
	private int cuttingTimes = 0;

	/// <summary>
	/// Cuts made by the last processTouch (0 or 1).
	/// </summary>
	public int CuttingTimes {
		get { return cuttingTimes; }
	}

	public bool processTouch(Vector3 position, Vector3 deltaPos, float deltaTime, bool justStarted) {
		cuttingTimes = 0;
		if(!enabled) {
			return false;
		}
		CuttingBoardUtensil board = CookingSceneObjectHelper.GetInstance().GetCuttingBoardScene();
		IngredientBase ingredient = board.CurrentIngredient;
		if(ReachedMaximum(ingredient)) {
			// Cut to its maximum before: nothing more to cut, but Done lets the player leave the board.
			board.DisplayDoneButton();
			return false;
		}
		Camera cam = Camera.main;
		// The middle of the swipe step must cross this piece.
		Ray ray = cam.ScreenPointToRay(position - deltaPos * 0.5f);
		RaycastHit hit;
		if(!HitsThisPiece(ray, out hit)) {
			return false;
		}
		float depth = cam.WorldToScreenPoint(hit.point).z;
		Vector3 swipeStart = cam.ScreenToWorldPoint(new Vector3(position.x - deltaPos.x, position.y - deltaPos.y, depth));
		Vector3 swipeEnd = cam.ScreenToWorldPoint(new Vector3(position.x, position.y, depth));
		Vector3 slideDirection = (swipeEnd - swipeStart).normalized;
		Vector3 normal = Vector3.Cross(ray.direction, slideDirection).normalized;
		if(normal == Vector3.zero) {
			return false;
		}
		List<GameObject> pieces = GetComponent<ShatterTool>().Split(new Plane[] { new Plane(normal, hit.point) });
		if(pieces.Count < 2) {
			return false;
		}
		foreach(GameObject piece in pieces) {
			SliceableBehavior sliceable = piece.GetComponent<SliceableBehavior>();
			sliceable.cuttingDepth = cuttingDepth + 1;
			// The two halves are pushed a little apart, across the cut.
			if(piece.rigidbody != null) {
				float side = Vector3.Dot(piece.transform.position - hit.point, normal) >= 0f ? 1f : -1f;
				piece.rigidbody.AddForce(normal * side * separationForce);
			}
		}
		cuttingTimes = 1;
		ingredient.SetIsCut(true);
		ingredient.SetNumberOfSlice(ingredient.GetNumberOfSlice() + 1);
		CookingSceneObjectHelper.GetInstance().GetCuttingEffectManager().PlayOneEffect(hit.point, slideDirection, board.GetIngredientColor());
		board.PlaySound("knifecut");
		if(ReachedMaximum(ingredient)) {
			board.MaxCutGrattReached();
		} else {
			board.DisplayDoneButton();
		}
		return true;
	}

	/// <summary>
	/// A maximumSliceNumber of 0 sets no limit: the player ends the cutting with the Done button.
	/// </summary>
	private bool ReachedMaximum(IngredientBase ingredient) {
		return ingredient.maximumSliceNumber > 0 && ingredient.GetNumberOfSlice() >= ingredient.maximumSliceNumber;
	}

	private bool HitsThisPiece(Ray ray, out RaycastHit pieceHit) {
		foreach(RaycastHit hit in Physics.RaycastAll(ray)) {
			if(hit.collider == collider) {
				pieceHit = hit;
				return true;
			}
		}
		pieceHit = new RaycastHit();
		return false;
	}
}
