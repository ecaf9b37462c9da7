/*
 * When started, waits startTime seconds and then scales the layer to the target scale over
 * duration with the chosen easing.
 */
using UnityEngine;

public class ZoomBackground : MonoBehaviour
{
    [SerializeField]
    private GameObject layer;
    [SerializeField]
    private float startTime;
    [SerializeField]
    private float duration;
	[SerializeField]
    private Vector3 scale;
	[SerializeField]
    private LeanTweenType type;
	
	public void StartAnimate()
	{
		Invoke("ZoomIn", startTime);
	}
	
	private void ZoomIn()
	{
		LeanTweenParams leanTweenParams = new LeanTweenParams { easeType = type };
		// The target is an absolute scale, so starting again tweens to the same size.
		LeanTween.scale(layer, scale, duration, leanTweenParams.ToHash());
	}
}
