/*
 * Moves the layer to destination over duration with the chosen easing. It starts by itself
 * startTime seconds after Start, not on request.
 */
using UnityEngine;

public class MoveBackground : MonoBehaviour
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
	private Transform destination;
	
	private void Start()
	{
		Invoke("Move", startTime);
	}
	
	private void Move()
	{
		LeanTweenParams leanTweenParams = new LeanTweenParams { easeType = type };
		// destination.position is read when the move begins, not in Start.
		LeanTween.move(layer, destination.position, duration, leanTweenParams.ToHash());
	}
}
