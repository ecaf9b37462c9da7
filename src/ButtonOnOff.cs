/*
 * When this object is touched, the pot starts or stops cooking and the StoveSwitch child is
 * flipped to match. Turning the stove off also tells the soup final scene that the switch has been
 * turned off at least once.
 */
using UnityEngine;

public class ButtonOnOff : MonoBehaviour {
	private StoveSwitch stove;
	public Animation blinkingAnimation;

	public Pot pot;
	public SoupFinalUtensil soupFinalScene;
	// Use this for initialization
	void Start () {
		stove = base.GetComponentInChildren<StoveSwitch>();
		base.GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
	}
	
	void OnTouch ( UnityInputDetectorTouch touch ){
		// TogglePot must run before ToggleOnOffSwitch: both read stove.IsOn(), and the pot
		// decision relies on the state before the flip.
		TogglePot();
		ToggleOnOffSwitch();
	}

	private void TogglePot(){
		if(stove.IsOn ()){
			pot.StopCooking();
			soupFinalScene.SetHaveEverTurnedOffSwitch();
		}else{
			pot.StartCooking();
		}
	}

	private void ToggleOnOffSwitch(){
		if(blinkingAnimation.isPlaying){
			blinkingAnimation.GetComponentInChildren<StoveSwitch>().StopSwitchBlinking();
		}
		
		if(stove.IsOn ()){
			stove.CloseSwitch();
		}else{
			stove.OpenSwitch();
		}
	}

	public void SetButtonOn(){
		GetComponentInChildren<StoveSwitch>().OpenSwitch();
	}

	public void SetButtonOff(){
		GetComponentInChildren<StoveSwitch>().CloseSwitch();
	}
}
