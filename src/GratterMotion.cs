using UnityEngine;

/// <summary>
/// Rubbing surface of the grater. Every strokeLength pixels of up and down pointer motion grate the
/// ingredient once: it shrinks and the piece under the grater grows; strokesPerPiece grates finish
/// a piece. The Done button shows after grattedCountForDoneButton grates, and the grating ends at
/// maxGrattedCount.
/// </summary>
public class GratterMotion : MonoBehaviour {

	public int maxGrattedCount = 24;
	public int grattedCountForDoneButton = 6;
	public int strokesPerPiece = 3;
	public float strokeLength = 20f;
	private int grattedCount = 0;
	private bool rubbing = false;
	private float lastPointerY;
	private float accumulatedMove;
	private GameObject unfinishedPiece;
	private Vector3 pieceFullScale;
	private int pieceStrokes;

	void Start () {
		GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
		collider.enabled = false;
	}

	void Update () {
		if(!rubbing) {
			return;
		}
		if(!Input.GetMouseButton(0)) {
			rubbing = false;
			return;
		}
		accumulatedMove += Mathf.Abs(Input.mousePosition.y - lastPointerY);
		lastPointerY = Input.mousePosition.y;
		while(rubbing && accumulatedMove >= strokeLength) {
			accumulatedMove -= strokeLength;
			Gratt();
		}
	}

	private void OnTouch(UnityInputDetectorTouch touch) {
		rubbing = true;
		accumulatedMove = 0f;
		lastPointerY = Input.mousePosition.y;
		CookingSceneObjectHelper.GetInstance().GetGratterPosition().gratter.StopGratterAnimation();
	}

	private void Gratt() {
		CuttingBoardUtensil board = CookingSceneObjectHelper.GetInstance().GetCuttingBoardScene();
		grattedCount++;
		float progress = (float)grattedCount / maxGrattedCount;
		foreach(GrattableBehavior grattable in board.CurrentIngredient.GetComponentsInChildren<GrattableBehavior>()) {
			grattable.Gratt(progress);
		}
		GrowPiece();
		board.PlaySound("gratter");
		if(grattedCount == grattedCountForDoneButton) {
			board.DisplayDoneButton();
		}
		if(grattedCount >= maxGrattedCount) {
			rubbing = false;
			collider.enabled = false;
			unfinishedPiece = null;
			board.MaxCutGrattReached();
		}
	}

	private void GrowPiece() {
		if(unfinishedPiece == null) {
			unfinishedPiece = CookingSceneObjectHelper.GetInstance().GetGratterPosition().GenerateGrattedPiece();
			pieceFullScale = unfinishedPiece.transform.localScale;
			pieceStrokes = 0;
		}
		pieceStrokes++;
		unfinishedPiece.transform.localScale = pieceFullScale * ((float)pieceStrokes / strokesPerPiece);
		if(pieceStrokes >= strokesPerPiece) {
			unfinishedPiece = null;
		}
	}

	/// <summary>
	/// Removes the piece still growing under the grater when the grating ends early.
	/// </summary>
	public void DeleteUnfinishedGrattedPieces() {
		if(unfinishedPiece != null) {
			Destroy(unfinishedPiece);
			unfinishedPiece = null;
		}
	}

	public void SetGrattedCount(int count) {
		grattedCount = count;
		accumulatedMove = 0f;
	}
}
