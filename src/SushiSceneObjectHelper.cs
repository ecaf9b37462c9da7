using UnityEngine;

/// <summary>
/// Scene-wide access point of the sushi kitchen.
/// </summary>
public class SushiSceneObjectHelper : MonoBehaviour
{
	private static SushiSceneObjectHelper instance;

	private void Awake()
	{
		instance = this;
		CustomLoader.OnLoadAnimationInComplete += OnLoadAnimationIn;
	}

	private void OnDestroy()
	{
		CustomLoader.OnLoadAnimationInComplete -= OnLoadAnimationIn;
		if (instance == this)
		{
			instance = null;
		}
	}

	public static SushiSceneObjectHelper GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// Marks the dish finished, so the eating scene serves it.
	/// </summary>
	public void AddAPreparedDish(DishBase dish)
	{
		dish.FinishDish();
	}

	/// <summary>
	/// Keeps the dish, finished or not, across any load out of the kitchen, as FinalScene does: an
	/// unfinished one lets the guest choose again.
	/// </summary>
	private void OnLoadAnimationIn(CustomLoader loader)
	{
		DishBase dish = DishBase.GetInstance();
		dish.transform.parent = null;
		DontDestroyOnLoad(dish.gameObject);
	}
}
