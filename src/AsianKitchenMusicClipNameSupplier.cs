/// <summary>
/// Gives the music clip name for a scene name.
/// </summary>
public delegate string AsianKitchenMusicClipNameSupplier(string sceneName);
