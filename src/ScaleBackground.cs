/*
 * Scales the layer to scale over duration with the chosen easing. The method named Move does this,
 * startTime seconds after Start.
 */
using UnityEngine;

public class ScaleBackground : MonoBehaviour
{
	[SerializeField]
	private GameObject layer;
	[SerializeField]
	private float duration;
	[SerializeField]
	private LeanTweenType type;
	[SerializeField]
	private float startTime;
	[SerializeField]
	private Vector3 scale;
	
	private void Start()
	{
		Invoke("Move", startTime);
	}
	
	private void Move()
	{
		LeanTweenParams leanTweenParams = new LeanTweenParams { easeType = type };
		LeanTween.scale(layer, scale, duration, leanTweenParams.ToHash());
	}
}
