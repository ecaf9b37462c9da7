using UnityEngine;

/// <summary>
/// The shared buttons of the game (asiankitchenui level), kept across level loads; scenes show
/// them and listen to them through GetUIButtonByType.
/// </summary>
public class AsianKitchenUI : MonoBehaviour
{
	private static AsianKitchenUI instance;

	private AsianKitchenButton[] buttons;

	private void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		buttons = GetComponentsInChildren<AsianKitchenButton>();
		DontDestroyOnLoad(gameObject);
	}

	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public static AsianKitchenButton GetUIButtonByType(UIButtonType buttonType)
	{
		foreach (AsianKitchenButton button in instance.buttons)
		{
			if (button.buttonType == buttonType)
			{
				return button;
			}
		}
		return null;
	}
}
