using UnityEngine;

public class EggSunnyAnimatedShell : MonoBehaviour {
	/// <summary>
	/// Filled in Start, so PlayAnimation must not run before Start.
	/// </summary>
	SkinnedMeshRenderer[] renderers;
	// Use this for initialization
	void Start () {
		renderers = GetComponentsInChildren<SkinnedMeshRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Plaies the animation.
	/// </summary>
	public void PlayAnimation()
	{
		// Speed below 1 slows the crack animation.
		AnimationHelper.SetPlaySpeed(animation, 0.7f);			// speed up, the shell crack more violently
		animation.Play();

		FadeOut();
	}

	public void FadeOut()
	{
		// Fades the shell alpha from 1 to 0 over one second; the named tween lets it be found and
		// stopped.
		iTween.ValueTo(gameObject, iTween.Hash(
			new object[]{
				"name", "ingredientFadeOut",
				"easetype", iTween.EaseType.easeInCubic,
				"from", 1.0f, "to", 0.0f,
				"onupdate", "UpdateOverallAlpha",
				"onupdatetarget", gameObject,
				"oncomplete", "OnFadeOut",
				"time", 1.0f,
			}));
	}

	private void UpdateOverallAlpha(float alpha)
	{
		foreach(Renderer renderer in renderers)
		{
			// Only the alpha of _AddColor changes; RGB stays white.
			renderer.material.SetColor("_AddColor", new Color(1f, 1f, 1f, alpha));
		}
	}
}
