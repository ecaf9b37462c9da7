using UnityEngine;

/// <summary>
/// Put on each cut sushi piece of a finished sushi dish. At the eating table the pieces are fed to
/// the animal one by one: a piece dropped on the animal is eaten (when all are gone the animal has
/// eaten the dish); a piece dropped elsewhere goes back to its place on the plate.
/// </summary>
public class PieceDragBehavior : MonoBehaviour {

	public float moveBackTime = 0.3f;
	private Drag3d drag3d;
	private Vector3 localPositionOnPlate;
	private Quaternion localRotationOnPlate;

	void Start () {
		drag3d = GetComponent<Drag3d>();
		// DragControll destroyed the piece's Drag3d when the piece was put on the plate: it gets a
		// new one, dragged on the level plane through it as in the kitchen (Step4f).
		if(drag3d == null) {
			drag3d = gameObject.AddComponent<Drag3d>();
			drag3d.normal = Vector3.up;
		}
		drag3d.OnDragStart += OnDragStart;
		drag3d.OnDragEnd += OnDragEnd;
	}

	/// <summary>
	/// The pieces can be taken only in the eating scenes; in the sushi kitchen their colliders stay
	/// off.
	/// </summary>
	void Update () {
		if(!collider.enabled && IsInEatingScene()) {
			collider.enabled = true;
		}
	}

	private bool IsInEatingScene() {
		SceneType scene = SceneStepManager.GetCurrentSceneType();
		return scene == SceneType.EatingScene || scene == SceneType.EatingTableScene;
	}

	private void OnDragStart(Drag3d drag) {
		localPositionOnPlate = transform.localPosition;
		localRotationOnPlate = transform.localRotation;
		AnimalManager.GetAnimal().OnDishDragStart();
	}

	private void OnDragEnd(Drag3d drag) {
		RestaurantAnimal animal = AnimalManager.GetAnimal();
		if(animal.OnPieceDragEnd(this)) {
			Eaten(animal);
		} else {
			MoveBack();
		}
	}

	private void Eaten(RestaurantAnimal animal) {
		drag3d.enabled = false;
		collider.enabled = false;
		Destroy(gameObject);
		int piecesLeft = 0;
		foreach(PieceDragBehavior piece in DishBase.GetInstance().GetComponentsInChildren<PieceDragBehavior>()) {
			if(piece != this) {
				piecesLeft++;
			}
		}
		if(piecesLeft == 0) {
			animal.AllPiecesEaten();
		}
	}

	private void MoveBack() {
		transform.localRotation = localRotationOnPlate;
		iTween.MoveTo(gameObject, iTween.Hash("position", localPositionOnPlate, "islocal", true, "time", moveBackTime));
	}
}
