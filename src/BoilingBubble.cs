using UnityEngine;

/// <summary>
/// Boiling bubbles on the pot surface: the animation runs faster as the pot gets hotter.
/// </summary>
public class BoilingBubble : MonoBehaviour {

	void Start () {
		StopAnimation();
	}

	public void StartAnimation() {
		SetVisible(true);
		animation.wrapMode = WrapMode.Loop;
		animation.Play();
	}

	public void StopAnimation() {
		animation.Stop();
		SetVisible(false);
	}

	public void SetBoilingDegree(float boilingDegree) {
		AnimationHelper.SetPlaySpeed(animation, boilingDegree);
	}

	private void SetVisible(bool b) {
		foreach(Renderer rend in GetComponentsInChildren<Renderer>()) {
			rend.enabled = b;
		}
	}
}
