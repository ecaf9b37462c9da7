using UnityEngine;

/// <summary>
/// The seaweed of step one. Dragged onto the board it stays there and tells Step1
/// (PutSeaweedDone); dropped elsewhere it goes back.
/// </summary>
public class Seaweed : MonoBehaviour
{
	public Animation RollAnimation;

	[SerializeField]
	private Step1 step1;
	[SerializeField]
	private Collider board;

	private bool isOnBoard;
	private Vector3 startPosition;

	private void Start()
	{
		startPosition = transform.localPosition;
		GetComponent<Drag3d>().OnDragEnd += OnDragEnd;
	}

	private void OnDragEnd(Drag3d drag3d)
	{
		if (collider.bounds.Intersects(board.bounds))
		{
			drag3d.enabled = false;
			transform.position = board.transform.position;
			isOnBoard = true;
			step1.SendMessage("PutSeaweedDone");
		}
		else
		{
			transform.localPosition = startPosition;
		}
	}

	public void EnableDrag()
	{
		collider.enabled = true;
		GetComponent<Drag3d>().enabled = true;
	}

	public bool GetIsOnBoard()
	{
		return isOnBoard;
	}
}
