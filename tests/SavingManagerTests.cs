/*
 * Checks what SavingManager writes to the prefs file and reads back after NewRun.Start is called
 * again with that same file.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class SavingManagerTests
{
	// Each GetManager after NewRun.Start(file) is a new run of the game reading the same prefs file.
	[Fact]
	public void SettingsSurviveANewRun()
	{
		NewRun.Start();
		string file = PlayerPrefs.FilePath;
		SavingManager first = SavingManager.GetManager();
		// A fresh prefs file gives sound and music on and a first run.
		Assert.True(first.soundEnabled && first.musicEnabled && first.isFirstRun);
		first.musicEnabled = false;
		first.isFirstRun = false;
		first.Save();

		NewRun.Start(file);
		SavingManager second = SavingManager.GetManager();
		Assert.False(second.musicEnabled);
		Assert.False(second.isFirstRun);
		Assert.True(second.soundEnabled);
	}

	[Fact]
	public void ResetGameStateWritesOnlyIsFirstRun()
	{
		NewRun.Start();
		string file = PlayerPrefs.FilePath;
		SavingManager manager = SavingManager.GetManager();
		manager.soundEnabled = false;
		manager.isFirstRun = false;
		manager.Save();
		// Music is changed after the save and never written. After the reset, the reload sees
		// sound off (saved), music on (unsaved change lost) and isFirstRun true again.
		manager.musicEnabled = false;
		manager.ResetGameState();

		NewRun.Start(file);
		SavingManager reloaded = SavingManager.GetManager();
		Assert.True(reloaded.isFirstRun);
		Assert.False(reloaded.soundEnabled);
		Assert.True(reloaded.musicEnabled);
	}
}
