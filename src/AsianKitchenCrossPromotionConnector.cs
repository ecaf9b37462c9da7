/*
 * Implements ICsConnector so a cross-promotion component can read and change this game's settings
 * and move between scenes. Settings getters read fields on the SavingManager singleton. Setters
 * write a field only when the value differs, then persist it with Save. The sound and music
 * setters also push a volume of 1 or 0 to AudioVolumeControl. Open methods load named scenes
 * through CustomLoader, close methods return to the Start scene, and test mode is forwarded to
 * OnEnableTestMode.
 */
using UnityEngine;
using System;

public class AsianKitchenCrossPromotionConnector : ICsConnector
{
    /// <summary>
    /// Optional callback run by EnableTestMode; while it is null, a test mode request does nothing.
    /// </summary>
    public Action OnEnableTestMode;

	public AsianKitchenCrossPromotionConnector()
	{
	}
	
	public int GetGameId()
	{
		// Fixed numeric identifier reported to the cross-promotion side for this game.
		return 33;
	}
	
	public bool GetShowPromotion()
	{
		return SavingManager.GetManager().promotionEnabled;
	}
	
	public void SetShowPromotion(bool on)
	{
		SavingManager man = SavingManager.GetManager();
		// Comparing first skips Save when the value is unchanged, so repeatedly setting the same
		// state causes no extra writes.
		if ( man.promotionEnabled != on )
		{
			man.promotionEnabled = on;
			man.Save();
		}	
	}

	public bool HasSoundSettings()
	{
		return true;
	}

	public bool GetSoundEnabled()
	{
		return SavingManager.GetManager().soundEnabled;
	}
	
	public void SetSoundEnabled(bool on)
	{
		SavingManager man = SavingManager.GetManager();
		if ( man.soundEnabled != on )
		{
			man.soundEnabled = on;
			man.Save();
			// Volume follows the flag, true giving 1.0 and false 0.0, and is applied only after
			// the change is saved and only when the flag actually changed.
			AudioVolumeControl.SetSoundVolume(on ? 1.0f : 0.0f);
		}	
	}
	
	public bool GetMusicEnabled()
	{
		return SavingManager.GetManager().musicEnabled;
	}
	
	public void SetMusicEnabled(bool on)
	{
		SavingManager man = SavingManager.GetManager();
		if ( man.musicEnabled != on )
		{
			man.musicEnabled = on;
			man.Save();
			AudioVolumeControl.SetMusicVolume(on ? 1.0f : 0.0f);
		}	
	}
	
	public void CloseParentsPage()
	{
		// Both close methods return to the Start scene rather than to whichever scene opened the
		// page.
		SceneStepManager.GoToScene( SceneType.Start );
	}
	
	public void OpenParentsPage()
	{
		// The scene is loaded by name, so this string must match a scene that CustomLoader can
		// load.
		CustomLoader.LoadScene("CsParentsPage");
	}
	
	public void ClosePromoPage()
	{
		SceneStepManager.GoToScene( SceneType.Start );
	}
	
	public void OpenPromoPage()
	{
		CustomLoader.LoadScene("CsPromoPage");
	}
	
	public bool IsOnScreenPromoPage()
	{
		return true;
	}
	
	public string GetGooglePlayFlurryKey()
	{
		return "YOUR_FLURRY_ANDROID_API_KEY";
	}
	
	public string GetIOSFlurryKey()
	{
        return "YOUR_FLURRY_IOS_API_KEY";
	}
	
    public string GetSamsungFlurryKey()
	{
		return string.Empty;
	}

	public string GetAmazonFlurryKey()
	{
		return "YOUR_FLURRY_AMAZON_API_KEY";
	}
	
	public string GetOfficeFlurryKey()
	{
		return "YOUR_FLURRY_ANDROID_API_KEY";
	}
	
	public string GetToysRUsFlurryKey()
	{
		return string.Empty;
	}
	
	public void EnableTestMode()
	{
		// The null check keeps EnableTestMode a no-op when no handler is attached.
		if ( OnEnableTestMode != null )
		{
			OnEnableTestMode();
		}
	}
	
	public bool GetInAppPurchaseEnabled()
	{
		return false;
	}
	
	public void SetInAppPurchaseEnabled(bool on)
	{
		SavingManager man = SavingManager.GetManager();
		if ( man.inAppPurchaseEnabled != on )
		{
			man.inAppPurchaseEnabled = on;
			man.Save();
		}
	}
	
	public bool HasCustomToggle()
	{
		return false;
	}
	
	public bool GetCustomToggleEnabled()
	{
		return SavingManager.GetManager().customToggleEnabled;
	}

	public void SetCustomToggleEnabled(bool on)
	{
		SavingManager man = SavingManager.GetManager();
		if ( man.customToggleEnabled != on )
		{
			man.customToggleEnabled = on;
			man.Save();
		}
	}
	
	public bool IsApplicationBusy()
	{
		// Never reports busy, so callers are not told to wait.
		return false;
	}
}
