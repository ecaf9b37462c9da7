using UnityEngine;

/// <summary>
/// Button of the blender: blinks to invite a touch; a touch switches the blades on or off.
/// </summary>
public class MixerButton : MonoBehaviour {

	void Start () {
		GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
	}

	public void PlayBlinkingAnimation() {
		animation.wrapMode = WrapMode.Loop;
		animation.Play();
	}

	public void StopBlinkingAnimation() {
		animation.Stop();
	}

	private void OnTouch(UnityInputDetectorTouch touch) {
		StopBlinkingAnimation();
		GetComponentInParent<Mixer>().ToggleMixing();
	}
}
