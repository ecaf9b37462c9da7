/*
 * Keeps six on/off settings in PlayerPrefs as 1 or 0 through one lazily created shared instance.
 * Missing keys read as enabled. Load and Save wrap their PlayerPrefs calls and delete every stored
 * preference when an exception occurs.
 */
using System;

using UnityEngine;

public
class SavingManager
{
	public bool soundEnabled = true;
	public bool musicEnabled = true;
	public bool promotionEnabled = true;
	public bool inAppPurchaseEnabled = true;
	public bool customToggleEnabled = true;
	public bool isFirstRun = true;
	
	private static SavingManager manager;
	
	public
	SavingManager()
	{
	}
	
	public static SavingManager GetManager()
	{
		// The first call creates and loads the shared instance, and later calls return it. Using
		// the public constructor directly gives an unloaded object with every flag true.
		if (manager == null) {
			manager = new SavingManager();
			manager.Load();
		}
		return manager;
	}
	
	void Load()
	{
		try {
			// Any stored value other than 1 reads as false.
			soundEnabled = PlayerPrefs.GetInt("soundenabled", 1) == 1;
			musicEnabled = PlayerPrefs.GetInt("musicenabled", 1) == 1;
			promotionEnabled = PlayerPrefs.GetInt("promotionenabled", 1) == 1;
			inAppPurchaseEnabled = PlayerPrefs.GetInt("inapppurchaseenabled", 1) == 1;
			customToggleEnabled = PlayerPrefs.GetInt("customtoggleenabled", 1) == 1;
			isFirstRun = PlayerPrefs.GetInt("isfirstrun", 1) == 1;
		} catch (Exception ex) {
            Debug.Log("Exception while loading game data: " + ex.Message);
			// After all keys are deleted, the retry reads only defaults, so every flag comes back
			// true.
			PlayerPrefs.DeleteAll();
			this.Load();
		}
	}
	
	public void Save()
	{
		try {
			PlayerPrefs.SetInt("soundenabled", this.soundEnabled ? 1 : 0);
			PlayerPrefs.SetInt("musicenabled", this.musicEnabled ? 1 : 0);
			PlayerPrefs.SetInt("promotionenabled", this.promotionEnabled ? 1 : 0);
			PlayerPrefs.SetInt("inapppurchaseenabled", this.inAppPurchaseEnabled ? 1 : 0);
			PlayerPrefs.SetInt("customtoggleenabled", this.customToggleEnabled ? 1 : 0);
			PlayerPrefs.SetInt("isfirstrun", this.isFirstRun ? 1 : 0);
			PlayerPrefs.Save();
		} catch (Exception ex) {
            Debug.Log("Exception while saving game data: " + ex.Message);
			PlayerPrefs.DeleteAll();
		}
	}
	
	/// <summary>
	/// Only isfirstrun is rewritten, and the other stored settings keep their values.
	/// </summary>
	public void ResetGameState()
	{
		try {
			isFirstRun = true;
			PlayerPrefs.SetInt("isfirstrun", this.isFirstRun ? 1 : 0);
			PlayerPrefs.Save();
		} catch (Exception ex) {
            Debug.Log("Exception while reseting game data: " + ex.Message);
			PlayerPrefs.DeleteAll();
		}
	}
}
