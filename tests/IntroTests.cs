using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The start, through the player's own levels and commands: the intro, the start button, the way to the eating level.</summary>
[Collection("engine")]
public class IntroTests
{
    /// <summary>A new session: fresh engine and prefs, and the statics a new process would have.</summary>
    static void Boot()
    {
        Engine.Reset();
        PlayerPrefs.FilePath = Path.GetTempFileName();
        SetStatic(typeof(Intro), "firstTime", true);
        SetStatic(typeof(SceneStepManager), "currentSceneType", SceneType.Undefined);
        SetStatic(typeof(AsianKitchenMusicManager), "activeMusic", null);
        SetStatic(typeof(SavingManager), "manager", null);
        AsianKitchenLoader.nextSceneType = SceneType.Start;
        Game.Out = TextWriter.Null;
        Game.Start();
        Assert.Equal(SceneType.Start, SceneStepManager.GetCurrentSceneType());
    }

    static void SetStatic(Type type, string field, object value)
    {
        type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
    }

    [Fact]
    public void StartButtonOpensTheGateAndLoadsTheEatingLevelThroughTheLoader()
    {
        Boot();
        var loads = new List<string>();
        var progress = new List<float>();
        Action<string> onLoad = loads.Add;
        Action<float> onProgress = progress.Add;
        Engine.LevelLoaded += onLoad;
        CustomLoader.OnLoadingInProgress += onProgress;
        try
        {
            Game.Run("wait 6");
            Assert.Equal(0f, GameObject.Find("Logo").GetComponent<tk2dSprite>().color.a, 3);
            Assert.NotNull(GameObject.Find("CsMainScreenOverlay"));
            AudioSource music = GameObject.Find("music").GetComponent<AudioSource>();
            Assert.Equal("SplashAsianKitchen", music.clip.name);
            Assert.Equal(1f, music.volume, 3);

            Game.Run("tap StartButton");
            Game.Run("wait 1");
            Assert.Null(GameObject.Find("CsMainScreenOverlay"));
            Assert.True(Camera.main.transform.position.z > -10f);

            Game.Run("wait 9");
            Assert.Equal(new[] { AsianKitchenSceneName.Empty, AsianKitchenSceneName.EatingLevel }, loads);
            Assert.NotEmpty(progress);
            Assert.Equal(AsianKitchenSceneName.EatingLevel, Application.loadedLevelName);
            Assert.NotNull(SceneStepManager.GetSceneByType(SceneType.EatingScene));
            Assert.Equal(SceneType.EatingScene, SceneStepManager.GetCurrentSceneType());
        }
        finally
        {
            Engine.LevelLoaded -= onLoad;
            CustomLoader.OnLoadingInProgress -= onProgress;
        }
    }

    [Fact]
    public void TapWhileTheOverlayCoversDoesNothingAndEscapeOnTheStartScreenQuits()
    {
        Boot();
        Game.Run("wait 4.6");
        Assert.True(CsMainScreenOverlay.IsScreenCovering());
        Game.Run("tap StartButton");
        Game.Run("wait 6");
        Assert.Equal(AsianKitchenSceneName.Intro, Application.loadedLevelName);
        Assert.Equal(-10f, Camera.main.transform.position.z, 3);
        Assert.False(Engine.QuitRequested);

        Assert.False(Game.Run("key Escape"));
        Assert.True(Engine.QuitRequested);
    }
}
