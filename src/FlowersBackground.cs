/*
 * When started, moves the flower object along the points path at constant speed with iTween, and
 * draws that path in the editor.
 */
using UnityEngine;

public class FlowersBackground : MonoBehaviour
{
    [SerializeField]
	private GameObject flower;
	[SerializeField]
	private Transform[] points;
	[SerializeField]
	private Color pathColor = Color.cyan;
	[SerializeField]
	private float moveSpeed = 1f;

	public void StartAnimate()
	{
		MoveThroughIwteenPath();
	}

	private void OnDrawGizmos()
	{
		// Drawing is skipped with fewer than two points, since a path needs at least a start and
		// an end.
		if (points.Length >= 2)
		{
			iTween.DrawPath(points, pathColor);
		}
	}

	private void MoveThroughIwteenPath()
	{
		// With linear easing and a speed value, the travel time follows from the path length.
		iTween.MoveTo(flower, iTween.Hash(
			"easetype", iTween.EaseType.linear,
			"path", points,
			"speed", moveSpeed,
			"orienttopath", false,
			"lookahead", 0.1f));
	}
}
