using UnityEngine;

/// <summary>
/// Knob of the frying pan. A touch turns the heat off (the pan then offers its Done button) or back
/// on; the knob turns to show the state.
/// </summary>
public class Switch : MonoBehaviour {

	public enum SwitchState {
		On,
		Off
	}

	public FryingPanUtensil fryingPan;
	public float onAngle = -90f;
	public float offAngle = 0f;
	private SwitchState switchState = SwitchState.Off;

	void Start () {
		GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
	}

	public void SetSwitchState(SwitchState state) {
		switchState = state;
		transform.localRotation = Quaternion.Euler(0f, 0f, state == SwitchState.On ? onAngle : offAngle);
	}

	public void TriggerSwitchCollider(bool b) {
		collider.enabled = b;
	}

	private void OnTouch(UnityInputDetectorTouch touch) {
		if(switchState == SwitchState.On) {
			SetSwitchState(SwitchState.Off);
			fryingPan.SwitchOff();
			fryingPan.OnButtonTurnedOff();
		} else {
			SetSwitchState(SwitchState.On);
			fryingPan.SwithOn();
		}
	}
}
