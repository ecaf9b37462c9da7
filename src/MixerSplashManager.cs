using UnityEngine;

/// <summary>
/// Splashes on the blender walls, in the colour of the ingredient being mixed.
/// </summary>
public class MixerSplashManager : MonoBehaviour {

	public void ClearParticle() {
		foreach(ParticleSystem splash in GetComponentsInChildren<ParticleSystem>()) {
			splash.Clear();
		}
	}

	public void SetSplashColor(Color color) {
		foreach(ParticleSystem splash in GetComponentsInChildren<ParticleSystem>()) {
			splash.renderer.material.SetColor("_Color", color);
		}
	}

	public void Splash(int count) {
		foreach(ParticleSystem splash in GetComponentsInChildren<ParticleSystem>()) {
			splash.Emit(count);
		}
	}
}
