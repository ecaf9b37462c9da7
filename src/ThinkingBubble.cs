using UnityEngine;

/// <summary>
/// The bubble over a seated guest showing the dish it wants; touching the guest while it shows
/// orders that dish. The bubble's children are the pictures, one named after each category.
/// </summary>
public class ThinkingBubble : MonoBehaviour
{
	private CategoryType category = CategoryType.None;
	private bool shown;

	public void ShowBubble(CategoryType category)
	{
		this.category = category;
		shown = true;
		gameObject.SetActive(true);
		foreach (Transform picture in transform)
		{
			picture.gameObject.SetActive(picture.name == category.ToString());
		}
	}

	public void HideBubble()
	{
		shown = false;
		gameObject.SetActive(false);
	}

	public void OnAnimalTouch()
	{
		if (shown)
		{
			EatingSceneObjectHelper.GetInstance().animalController.ChooseCategory(category);
		}
	}
}
