/*
 * Each test starts a fresh run through Boot, types commands into the game and checks which levels
 * load, what is kept in the prefs file, the audio sources and the current scene type. Loads
 * subscribes a handler to Engine.LevelLoaded only while its commands run, and Logged captures
 * console output. The sound test boots twice on one prefs file, so the second Boot acts as the
 * next run, reading what the first one saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using static NewRun;

/// <summary>The parents and promo pages, sound and music settings, each level's track and the back key, typed from the start.</summary>
[Collection("engine")]
public class SettingsTests
{
    static void Boot(string prefs = null)
    {
        NewRun.Start(prefs);
        Game.Out = TextWriter.Null;
        Game.Start();
        // Every test begins six game seconds into the run.
        Game.Run("wait 6");
    }

    /// <summary>The levels loaded while the commands run.</summary>
    static List<string> Loads(params string[] lines)
    {
        var loads = new List<string>();
        Action<string> add = loads.Add;
        Engine.LevelLoaded += add;
        // The finally removes the handler even when a command throws, so a failed test leaves no
        // handler collecting later tests' loads.
        try { Run(lines); }
        finally { Engine.LevelLoaded -= add; }
        return loads;
    }

    [Fact]
    public void ParentsPageStaysUntilEscapeAndItsTestModeButtonClearsTheSettings()
    {
        Boot();
        // Each level change reports "empty" first, then the level it goes to.
        Assert.Equal(new[] { "empty", CsParentsPage.LevelName }, Loads("tap CsParentsButton", "wait 3"));
        // Promotion off hides the promo button; the test-mode button lies under the kept panda.
        Run("tap CsPromotionButton", "tap CsTestModeButton");
        Assert.Equal(new[] { "empty", "start" }, Loads("key Escape", "wait 3"));
        Assert.False(Engine.QuitRequested);
        Assert.False(GameObject.Find("CsMainScreenOverlay").transform.Find("CsMainScreenOverlayPanel/CsPromoButton").gameObject.activeSelf);
        // The default 1 is passed, so reading 0 means the tap stored 0.
        Assert.Equal(0, PlayerPrefs.GetInt("promotionenabled", 1));

        // The return value of this click is expected to be false, yet the prefs change:
        // promotionenabled reads as its default 1 again.
        Assert.False(Game.Run("click 75 418"));
        Assert.Equal(1, PlayerPrefs.GetInt("promotionenabled", 1));
    }

    [Fact]
    public void PromoPageStaysUntilItsCloseButtonReturnsHomeOnce()
    {
        Boot();
        // Leaving the start screen, every script of the level still finds the others in OnDestroy: no error.
        Assert.DoesNotContain("Error", Logged(() =>
        {
            Assert.Equal(new[] { "empty", CsPromoPage.LevelName }, Loads("tap CsPromoButton", "wait 3"));
            Assert.Equal(new[] { "empty", "start" }, Loads("tap CsCloseButton", "wait 3"));
        }));
        Assert.Equal(SceneType.Start, SceneStepManager.GetCurrentSceneType());
    }

    [Fact]
    public void SoundOffSilencesEffectsAtOnceAndInTheNextRunWhileMusicPlays()
    {
        string prefs = Path.GetTempFileName();
        Boot(prefs);
        Run("tap CsParentsButton", "wait 3", "tap CsSoundButton");
        Assert.Equal(0f, Panda.GetInstance().transform.Find(PandaAnimations.hello).audio.volume);

        // Same prefs file, with the engine and static fields reset again: the saved sound setting
        // must carry over.
        Boot(prefs);
        Assert.Equal(0f, GameObject.Find("Lantern0").GetComponent<AudioSource>().volume);
        AudioSource music = GameObject.Find("music").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.Equal(1f, music.volume, 3);
    }

    [Fact]
    public void TheEatingLevelPlaysItsOwnTrack()
    {
        Boot();
        Run("tap StartButton", "wait 10");
        AudioSource[] playing = Array.FindAll(UnityEngine.Object.FindObjectsOfType<AudioSource>(), a => a.isPlaying && a.name == "music");
        // Assert.Single fails unless exactly one source named music is playing.
        Assert.Equal("AsianKitchen1", Assert.Single(playing).clip.name);
    }

    [Fact]
    public void EscapeInTheRestaurantSwitchesTheGuestOnceAndGoesHomeOnce()
    {
        Boot();
        // The second visit: a level change has come between.
        Run("tap StartButton", "wait 10", "key Escape", "wait 4", "tap StartButton", "wait 10");
        string guest = AnimalManager.GetAnimal().name;
        Assert.Equal(new[] { "empty", "start" }, Loads("key Escape", "wait 4"));
        Assert.Equal(SceneType.Start, SceneStepManager.GetCurrentSceneType());
        Run("tap StartButton", "wait 10");
        // The guest named before Escape must not be the one seen after returning.
        Assert.NotEqual(guest, AnimalManager.GetAnimal().name);
    }
}
