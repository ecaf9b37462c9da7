/*
 * After startTime seconds, tweens the alpha of both gradient plane colors from 1 to 0 over
 * duration.
 */
using UnityEngine;

public class GradientFade : MonoBehaviour
{

	public float duration;

	[SerializeField]
    private float startTime;
	[SerializeField]
	private LeanTweenType type;
	[SerializeField]
	private GradientPlane plane;
	
	public void StartAnimate()
	{
        Invoke("Fade", startTime);
	}
	
	public void Fade()
	{
		LeanTweenParams leanTweenParams = new LeanTweenParams { easeType = type };
		LeanTween.value(gameObject, UpdateValue, 1f, 0f, duration, leanTweenParams.ToHash());
	}
	
	public void UpdateValue(float val)
	{
		// Colors are structs, so each one is copied, changed and assigned back for the plane to
		// see the new alpha.
		Color top = plane.topColor;
		Color bottom = plane.bottomColor;
		top.a = val;
		bottom.a = val;
		plane.topColor = top;
		plane.bottomColor = bottom;
	}
}
