using UnityEngine;

/// <summary>
/// The rice of step one. Dragged onto the board it tells Step1 (PutRiceDone); once Step1 turns its
/// collider on, rubbing it with the finger spreads it, and when spread it tells Step1
/// (SpreadRiceDone). For rolling it is swapped for its roll model.
/// </summary>
public class Rice : MonoBehaviour
{
	/// <summary>
	/// On the roll model, a child that stays hidden until the rolling step.
	/// </summary>
	public Animation riceRollAnimation;

	[SerializeField]
	private Step1 step1;
	[SerializeField]
	private Collider board;
	/// <summary>
	/// Screen pixels of rubbing that spread the rice fully.
	/// </summary>
	[SerializeField]
	private float spreadDistance = 600f;

	private bool isOnBoard;
	private bool isRubbing;
	private bool isSpread;
	private float rubbedDistance;
	private Vector3 lastPointer;
	private Vector3 startPosition;

	private void Start()
	{
		startPosition = transform.localPosition;
		GetComponent<Drag3d>().OnDragEnd += OnDragEnd;
		UnityInputDetectorBehaviour inputDetector = GetComponent<UnityInputDetectorBehaviour>();
		inputDetector.OnTouch += OnTouch;
		inputDetector.OnTouchRelease += OnTouchRelease;
	}

	private void OnDragEnd(Drag3d drag3d)
	{
		if (collider.bounds.Intersects(board.bounds))
		{
			// Step1 turns the collider back on for spreading once its camera has arrived.
			drag3d.enabled = false;
			collider.enabled = false;
			transform.position = board.transform.position;
			step1.SendMessage("PutRiceDone");
		}
		else
		{
			transform.localPosition = startPosition;
		}
	}

	private void OnTouch(UnityInputDetectorTouch touch)
	{
		if (isOnBoard && !isSpread)
		{
			isRubbing = true;
			lastPointer = Input.mousePosition;
		}
	}

	private void OnTouchRelease(UnityInputDetectorTouch touch)
	{
		isRubbing = false;
	}

	private void Update()
	{
		if (!isRubbing)
		{
			return;
		}
		rubbedDistance += (Input.mousePosition - lastPointer).magnitude;
		lastPointer = Input.mousePosition;
		float spread = Mathf.Clamp01(rubbedDistance / spreadDistance);
		AnimationHelper.SetToPercentage(animation, spread);
		if (spread >= 1f)
		{
			isRubbing = false;
			isSpread = true;
			step1.SpreadRiceDone();
		}
	}

	public void ChangeToRollRice()
	{
		renderer.enabled = false;
		riceRollAnimation.gameObject.SetActive(true);
	}

	public bool GetIsOnBoard()
	{
		return isOnBoard;
	}

	public void SetIsOnBoard(bool onBoard)
	{
		isOnBoard = onBoard;
	}
}
