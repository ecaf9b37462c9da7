using UnityEngine;

/// <summary>
/// The grater used in the grating close-up. Its demo animation ("gratterDemoAnimation") shows the
/// rubbing move until the player starts to grate.
/// </summary>
public class GratterParent : MonoBehaviour {

	public void PlayGratterAnimation() {
		animation.wrapMode = WrapMode.Loop;
		animation.Play("gratterDemoAnimation");
	}

	public void StopGratterAnimation() {
		animation.Rewind();
		animation.Sample();
		animation.Stop();
	}
}
