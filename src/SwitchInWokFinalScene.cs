/*
 * Toggles the wok's stove switch on each touch, starting in the on state. It stops any blinking,
 * then turns switch 4 and the wok off or on together and flips isOn, which GetIfWokIsOn reports.
 */
using UnityEngine;

public class SwitchInWokFinalScene : MonoBehaviour {

	private bool isOn;
	public Animation blinkingAnimation;
	private CookingScene cookingScene;

	public WokFinalUtensil wokFinalScene;
	
	// Use this for initialization
	void Start () {
		isOn = true;
		cookingScene = SceneStepManager.GetSceneByType(SceneType.CookingScene) as CookingScene;
		GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
	}	
	// Update is called once per frame
	void Update () {
	
	}
	private void OnTouch(UnityInputDetectorTouch touch){
		 
		if(blinkingAnimation.isPlaying){
			blinkingAnimation.GetComponentInChildren<StoveSwitch>().StopSwitchBlinking();
		}

		if(isOn){
			cookingScene.TurnOffSwitch(4);
			wokFinalScene.TurnOffWok();

			isOn = false;
		}
		else{
			cookingScene.TurnOnSwitch(4);
			wokFinalScene.TurnOnWok();

			isOn = true;
		}
	}

	public bool GetIfWokIsOn(){
		return isOn;
	}
}
