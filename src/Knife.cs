using UnityEngine;

/// <summary>
/// Knife among the board tools: a touch starts cutting the ingredient on the board.
/// </summary>
public class Knife : MonoBehaviour {

	void Start () {
		GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
	}

	private void OnTouch(UnityInputDetectorTouch touch) {
		CookingSceneObjectHelper.GetInstance().GetCuttingBoardScene().OnKnifeTouch();
	}
}
