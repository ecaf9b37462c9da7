using UnityEngine;

/// <summary>
/// Grater among the board tools: a touch starts grating the ingredient on the board (or plays the
/// red cross when the ingredient cannot be grated).
/// </summary>
public class Gratter : MonoBehaviour {

	void Start () {
		GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
	}

	private void OnTouch(UnityInputDetectorTouch touch) {
		CookingSceneObjectHelper.GetInstance().GetCuttingBoardScene().OnGratterTouch();
	}
}
