using UnityEngine;

/// <summary>
/// Place of the grater on the cutting board. MoveGratter brings the grater to its ready point and
/// raises OnGratterReady; the grated pieces come out at pieceOutPoint, coloured like the ingredient
/// being grated, and are gathered under the board's grated ingredient.
/// </summary>
public class GratterPosition : MonoBehaviour {

	public delegate void GratterPositionHandler();
	public event GratterPositionHandler OnGratterReady;

	public GratterParent gratter;
	public Transform gratterReadyPoint;
	public Transform pieceOutPoint;
	public GameObject grattedPiecePrefab;
	public float moveTime = 0.5f;
	private Vector3 gratterStartPosition;
	private IngredientBase gratterGenerator;

	void Start () {
		gratterStartPosition = gratter.transform.position;
	}

	public void MoveGratter() {
		iTween.MoveTo(gratter.gameObject, iTween.Hash("position", gratterReadyPoint.position, "time", moveTime,
			"easetype", iTween.EaseType.easeOutCubic, "oncomplete", "GratterMoved", "oncompletetarget", gameObject));
	}

	private void GratterMoved() {
		if(OnGratterReady != null) {
			OnGratterReady();
		}
	}

	/// <summary>
	/// The demo animation runs until the player starts rubbing (GratterMotion).
	/// </summary>
	public void ActivateGratter() {
		gratter.PlayGratterAnimation();
	}

	public void ResetGratter() {
		gratter.StopGratterAnimation();
		iTween.MoveTo(gratter.gameObject, iTween.Hash("position", gratterStartPosition, "time", moveTime));
	}

	public void SetGratterGenerator(IngredientBase ingredient) {
		gratterGenerator = ingredient;
	}

	public GameObject GenerateGrattedPiece() {
		GameObject piece = Instantiate(grattedPiecePrefab, pieceOutPoint.position, pieceOutPoint.rotation) as GameObject;
		piece.renderer.material.SetColor("_Color", gratterGenerator.GetIngredientColor());
		GameObject grattedIngredient = CookingSceneObjectHelper.GetInstance().GetCuttingBoardScene().GetGrattedIngredientInstance();
		piece.transform.parent = grattedIngredient.transform;
		return piece;
	}
}
