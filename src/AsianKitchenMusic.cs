/*
 * Picks and plays looping background music by scene name. SupplyMusicForScene maps a scene name to
 * a clip name. The manager asks its registered supplier for a clip name and starts that clip,
 * fading in the new track and fading out whatever was playing.
 */
using System.Collections.Generic;
using UnityEngine;

public class AsianKitchenMusic : MonoBehaviour
{
	static string splashBackgroundMusic = "SplashAsianKitchen";
	static string backgroundMusic1 = "AsianKitchen1";
	static string backgroundMusic2 = "AsianKitchen2";
	
	public static string SupplyMusicForScene(string scene) {
		string music = string.Empty;
		// Intro and Loader share the splash track, and EatingLevel gets the first track. Every
		// other name falls to the default, including SoupLevel, WokLevel, unknown names and null.
		switch(scene)
		{
		case AsianKitchenSceneName.Intro:
			music = splashBackgroundMusic;
			break;
		case AsianKitchenSceneName.Loader:
		music = splashBackgroundMusic;
			break;
		case AsianKitchenSceneName.EatingLevel:
			music = backgroundMusic1;	
			break;
		default:
			music = backgroundMusic2;			
			break;
		}
		return music;
	}
	
}



public class AsianKitchenMusicManager
{
	
	public static float maxVolume = 1.0f;
	static float FadeDuration = 0.5f;
	
	static List<GameObject> activeMusic;
	static AsianKitchenMusicClipNameSupplier clipSupplier;	
	
	public static void SetClipNameSupplier(AsianKitchenMusicClipNameSupplier supplier) {
		clipSupplier = supplier;
	}
	
	
	/// <summary>
	/// Nothing plays until SetClipNameSupplier has been called, because a null supplier skips the
	/// request entirely.
	/// </summary>
	public static void StartMusicFor( string sceneName ) {
		if( activeMusic == null ) {
			activeMusic = new List<GameObject>();
		}
	
		if( clipSupplier != null ) {
			string clipName = clipSupplier( sceneName );
			PlayClip( clipName );
		}
	}
	
	public static void PlayClip( string clipName ) {
		if( activeMusic == null ) {
			activeMusic = new List<GameObject>();
		}

		bool canCreateNew = true;
		// Asking for the clip that is already playing changes nothing, so a scene reload does not
		// restart its track.
		foreach( GameObject go in activeMusic ) {
			if( go.GetComponent<AudioSource>().clip.name == clipName ) {
				canCreateNew = false;
			}
		}
		
		if( canCreateNew ) {
			// The old objects start fading out and are then dropped from the list, so after any
			// switch the list holds only the new track.
			activeMusic.ForEach(g=>{	
				AudioVolumeControl fadingControl = g.GetComponent<AudioVolumeControl>();
				fadingControl.FadeOut( FadeDuration, true );
			});
			activeMusic.Clear();
			
			// Clips load from a Resources folder named music; for example, "AsianKitchen1" loads
			// "music/AsianKitchen1".
			AudioClip clip = Resources.Load( "music/" + clipName ) as AudioClip;
			GameObject go = new GameObject( "music" );
			// The music object survives scene loads, so a track keeps playing across levels until
			// another clip replaces it.
			GameObject.DontDestroyOnLoad(go);
			AudioSource music = go.AddComponent<AudioSource>();
			music.playOnAwake = false;
			music.clip = clip;
			music.volume = 0;
			music.loop = true;
			music.Play();
			
			AudioVolumeControl control = go.AddComponent<AudioVolumeControl>();
			control.isMusic = true;
			// maxVolume is copied in when the track is created, so changing it later has no effect
			// here on tracks already playing.
			control.maxVolume = maxVolume;
			control.SetRelativeVolume( 0 );
			control.FadeIn( FadeDuration, FadeDuration );
			
			activeMusic.Add( go );
		}
	}
}
