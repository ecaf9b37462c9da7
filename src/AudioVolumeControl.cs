using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sets the volume of the AudioSource beside it: maxVolume times its relative volume (faded or set)
/// times the player's sound or music setting (1 on, 0 off), read from SavingManager until
/// SetSoundVolume or SetMusicVolume changes it for every control.
/// </summary>
public class AudioVolumeControl : MonoBehaviour
{
	public bool isMusic;
	public float maxVolume = 1f;

	private float relativeVolume = 1f;
	private bool fading;
	private float fadeFrom;
	private float fadeTo;
	private float fadeTime;
	private float fadeElapsed;
	private float fadeDelay;
	private bool destroyAfterFade;

	private static List<AudioVolumeControl> controls = new List<AudioVolumeControl>();
	private static bool settingsRead;
	private static float soundVolume = 1f;
	private static float musicVolume = 1f;

	private void Awake()
	{
		if (!settingsRead)
		{
			SavingManager saving = SavingManager.GetManager();
			soundVolume = saving.soundEnabled ? 1f : 0f;
			musicVolume = saving.musicEnabled ? 1f : 0f;
			settingsRead = true;
		}
		controls.Add(this);
		Apply();
	}

	private void OnDestroy()
	{
		controls.Remove(this);
	}

	private void Update()
	{
		if (!fading)
		{
			return;
		}
		if (fadeDelay > 0f)
		{
			fadeDelay -= Time.deltaTime;
			return;
		}
		fadeElapsed += Time.deltaTime;
		float t = fadeTime > 0f ? Mathf.Clamp01(fadeElapsed / fadeTime) : 1f;
		relativeVolume = Mathf.Lerp(fadeFrom, fadeTo, t);
		Apply();
		if (t >= 1f)
		{
			fading = false;
			if (destroyAfterFade)
			{
				Destroy(gameObject);
			}
		}
	}

	public static void SetSoundVolume(float volume)
	{
		soundVolume = volume;
		settingsRead = true;
		ApplyAll();
	}

	public static void SetMusicVolume(float volume)
	{
		musicVolume = volume;
		settingsRead = true;
		ApplyAll();
	}

	/// <summary>
	/// Sets the relative volume (0 to 1) at once, ending a fade.
	/// </summary>
	public void SetRelativeVolume(float volume)
	{
		fading = false;
		relativeVolume = volume;
		Apply();
	}

	/// <summary>
	/// Raises the relative volume from where it is to 1 over time seconds, after delay seconds.
	/// </summary>
	public void FadeIn(float time, float delay)
	{
		StartFade(1f, time, delay, false);
	}

	/// <summary>
	/// Lowers the relative volume from where it is to 0 over time seconds; with destroyAfter the
	/// object goes when silent.
	/// </summary>
	public void FadeOut(float time, bool destroyAfter)
	{
		StartFade(0f, time, 0f, destroyAfter);
	}

	private void StartFade(float to, float time, float delay, bool destroyAfter)
	{
		fading = true;
		fadeFrom = relativeVolume;
		fadeTo = to;
		fadeTime = time;
		fadeElapsed = 0f;
		fadeDelay = delay;
		destroyAfterFade = destroyAfter;
	}

	private static void ApplyAll()
	{
		foreach (AudioVolumeControl control in controls)
		{
			control.Apply();
		}
	}

	private void Apply()
	{
		AudioSource source = audio;
		if (source != null)
		{
			source.volume = maxVolume * relativeVolume * (isMusic ? musicVolume : soundVolume);
		}
	}
}
