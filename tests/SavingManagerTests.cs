using System.IO;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class SavingManagerTests
{
	static SavingManager NewManager()
	{
		// A new manager reads the prefs file again, as a new run of the game does.
		typeof(SavingManager).GetField("manager", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		return SavingManager.GetManager();
	}

	[Fact]
	public void SettingsSurviveANewRun()
	{
		string file = Path.GetTempFileName();
		PlayerPrefs.FilePath = file;
		SavingManager first = NewManager();
		Assert.True(first.soundEnabled && first.musicEnabled && first.isFirstRun);
		first.musicEnabled = false;
		first.isFirstRun = false;
		first.Save();

		PlayerPrefs.FilePath = file;
		SavingManager second = NewManager();
		Assert.False(second.musicEnabled);
		Assert.False(second.isFirstRun);
		Assert.True(second.soundEnabled);
	}

	[Fact]
	public void ResetGameStateWritesOnlyIsFirstRun()
	{
		string file = Path.GetTempFileName();
		PlayerPrefs.FilePath = file;
		SavingManager manager = NewManager();
		manager.soundEnabled = false;
		manager.isFirstRun = false;
		manager.Save();
		manager.musicEnabled = false;
		manager.ResetGameState();

		PlayerPrefs.FilePath = file;
		SavingManager reloaded = NewManager();
		Assert.True(reloaded.isFirstRun);
		Assert.False(reloaded.soundEnabled);
		Assert.True(reloaded.musicEnabled);
	}
}
