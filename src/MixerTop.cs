using UnityEngine;

/// <summary>
/// Lid of the blender. OpenMixer swings it open (to openRotation, local) and raises OnMixerTopOpen
/// once; the listeners are cleared after each opening, so MixerUtensil adding its handler on every
/// start gets one call a time.
/// </summary>
public class MixerTop : MonoBehaviour {

	public delegate void MixerTopHandler();
	public event MixerTopHandler OnMixerTopOpen;

	public Vector3 openRotation = new Vector3(0f, 0f, 100f);
	public float moveTime = 0.5f;
	private Vector3 closedRotation;

	void Awake () {
		closedRotation = transform.localRotation.eulerAngles;
	}

	public void OpenMixer() {
		iTween.RotateTo(gameObject, iTween.Hash("rotation", openRotation, "islocal", true, "time", moveTime,
			"oncomplete", "MixerTopOpened", "oncompletetarget", gameObject));
	}

	public void CloseMixer() {
		iTween.RotateTo(gameObject, iTween.Hash("rotation", closedRotation, "islocal", true, "time", moveTime));
	}

	private void MixerTopOpened() {
		MixerTopHandler handler = OnMixerTopOpen;
		OnMixerTopOpen = null;
		if(handler != null) {
			handler();
		}
	}
}
