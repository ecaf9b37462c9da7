using UnityEngine;

/// <summary>
/// Hint on the seaweed: while started, its "hint" clip plays every interval seconds after
/// lastPlayedTime.
/// </summary>
public class SeaweedAniController : MonoBehaviour
{
	public bool isAniStart;
	public float lastPlayedTime;

	[SerializeField]
	private float interval = 3f;

	private void Update()
	{
		if (isAniStart && Time.time - lastPlayedTime >= interval)
		{
			animation.Play("hint");
			lastPlayedTime = Time.time;
		}
	}
}
