using UnityEngine;

/// <summary>
/// Oil moving in the hot pan: a looping animation that plays while the heat is on.
/// </summary>
public class oilAnimation : MonoBehaviour {

	public void Play(bool on) {
		if(on) {
			animation.wrapMode = WrapMode.Loop;
			animation.Play();
		} else {
			animation.Stop();
		}
	}
}
