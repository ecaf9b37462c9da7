using UnityEngine;

public class HandleControl : MonoBehaviour
{
	
	private AudioSource touchHandle;
	public FryingPanUtensil fryingPanScene;
	public PanControl panControl;
	
	// Use this for initialization
	void Start ()
	{
		touchHandle = GetComponentInChildren<AudioSource> ();
		GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnTouch (UnityInputDetectorTouch touch)
	{
		PlayFryingPanAnimation ();
	}
	
	void PlayFryingPanAnimation ()
	{
		// The pan animation and handle sound play only while frying is under way; the sound is not
		// restarted if it is already playing.
		if (fryingPanScene.getIsFryingPanStarted ()) {
			panControl.animation.Play ();
			if (!touchHandle.isPlaying) {
				touchHandle.Play ();
			}
			
		}
	}
	
	void SimulateCook ()
	{
		IngredientBase ingredient = fryingPanScene.GetIngredientInUse ();
		// Nothing to toss while the pan is empty (the toss clip also plays as a hint).
		if (ingredient == null) {
			return;
		}
		PiecesBehaviourInFryingPan[] pieceBehaviours = 
			ingredient.GetComponentsInChildren<PiecesBehaviourInFryingPan> ();
		foreach (PiecesBehaviourInFryingPan p in pieceBehaviours) {
			// Every piece in the pan gets the same SimulateCook call with 0, 150, 0.
			p.SimulateCook (0, 150, 0);
		}
	}
}
