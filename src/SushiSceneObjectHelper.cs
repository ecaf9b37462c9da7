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
	}

	private void OnDestroy()
	{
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
	/// Marks the dish finished and keeps it across the load, so the eating scene serves it.
	/// </summary>
	public void AddAPreparedDish(DishBase dish)
	{
		dish.FinishDish();
		dish.transform.parent = null;
		DontDestroyOnLoad(dish.gameObject);
	}
}
