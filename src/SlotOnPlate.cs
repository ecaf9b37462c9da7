using UnityEngine;

/// <summary>
/// A place for one sushi piece on the plate.
/// </summary>
public class SlotOnPlate : MonoBehaviour
{
	public bool isEmpty = true;
}
