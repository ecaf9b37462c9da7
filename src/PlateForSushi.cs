using UnityEngine;

/// <summary>
/// The plate the cut pieces are dragged onto. Once every slot holds a piece, the step of putting
/// the pieces on the plate is finished.
/// </summary>
public class PlateForSushi : MonoBehaviour
{
	public Collider detector;
	public GameObject takeOutTray;

	[SerializeField]
	private Step4f step4f;
	[SerializeField]
	private AudioSource putSushiSound;

	private SlotOnPlate[] slots;
	private bool isFull;

	private void Awake()
	{
		slots = GetComponentsInChildren<SlotOnPlate>();
	}

	private void Update()
	{
		if (!isFull && GetEmptySlot() == null)
		{
			isFull = true;
			step4f.StepFinished();
		}
	}

	/// <summary>
	/// A slot is empty while it is not marked taken and holds no piece.
	/// </summary>
	public SlotOnPlate GetEmptySlot()
	{
		foreach (SlotOnPlate slot in slots)
		{
			if (slot.isEmpty && slot.transform.childCount == 0)
			{
				return slot;
			}
		}
		return null;
	}

	public void PlayPutSushiSound()
	{
		putSushiSound.Play();
	}

	public void PlayTakeOutPlateAni()
	{
		animation.Play();
	}
}
