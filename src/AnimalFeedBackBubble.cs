using UnityEngine;

/// <summary>
/// The bubble beside a guest while it eats the dish served to it.
/// </summary>
public class AnimalFeedBackBubble : MonoBehaviour
{
	public void ShowBubble(DishBase dish)
	{
		gameObject.SetActive(true);
	}

	public void HideBubble()
	{
		gameObject.SetActive(false);
	}
}
