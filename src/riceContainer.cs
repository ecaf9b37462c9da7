using UnityEngine;

/// <summary>
/// Hint on the rice container: while started, its "hint" clip plays every interval seconds after
/// lastplaytime, until the rice is on the board.
/// </summary>
public class riceContainer : MonoBehaviour
{
	public bool isAniStart;
	public float lastplaytime;

	[SerializeField]
	private Rice rice;
	[SerializeField]
	private float interval = 3f;

	private void Update()
	{
		if (rice.GetIsOnBoard())
		{
			isAniStart = false;
		}
		if (isAniStart && Time.time - lastplaytime >= interval)
		{
			animation.Play("hint");
			lastplaytime = Time.time;
		}
	}
}
