using UnityEngine;

/// <summary>
/// Light of one stove burner. CookingScene finds it by switchID (1 frying pan, 3 soup pot, 4 wok)
/// to turn it on and off. Blinking plays the Animation on this object, which is the animation that
/// ButtonOnOff and SwitchInWokFinalScene check to stop the hint on the first touch.
/// </summary>
public class StoveSwitch : MonoBehaviour {

	public int switchID;
	public Texture switchOnTexture;
	public Texture switchOffTexture;
	private bool isOn = false;

	void Start () {
		ShowState();
	}

	public bool IsOn() {
		return isOn;
	}

	public void OpenSwitch() {
		isOn = true;
		ShowState();
	}

	public void CloseSwitch() {
		isOn = false;
		ShowState();
	}

	public void StartSwitchBlinking() {
		if(animation != null) {
			animation.Play();
		}
	}

	/// <summary>
	/// The light is set back to the switch state, whatever frame the blinking stopped on.
	/// </summary>
	public void StopSwitchBlinking() {
		if(animation != null) {
			animation.Stop();
		}
		ShowState();
	}

	private void ShowState() {
		if(renderer != null) {
			renderer.material.mainTexture = isOn ? switchOnTexture : switchOffTexture;
		}
	}
}
