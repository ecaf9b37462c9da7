/*
 * Drives the game from its start screen with text commands passed to Game.Run and NewRun.Run, then
 * checks the scene type, objects found by name, the camera, the music and the panda's animations.
 * Every test begins with Boot, which starts a run, sends game output to TextWriter.Null and checks
 * that the game opens on the Start scene.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The start, through the player's own levels and commands: the intro, the start button, the way to the eating level.</summary>
[Collection("engine")]
public class IntroTests
{
    /// <summary>
    /// The closing assert stops a test before any command runs if the game does not open on
    /// SceneType.Start.
    /// </summary>
    static void Boot()
    {
        NewRun.Start();
        Game.Out = TextWriter.Null;
        Game.Start();
        Assert.Equal(SceneType.Start, SceneStepManager.GetCurrentSceneType());
    }

    [Fact]
    public void StartButtonOpensTheGateAndLoadsTheEatingLevelThroughTheLoader()
    {
        Boot();
        var progress = new List<float>();
        // Collects every progress value the loader reports, so the later NotEmpty check shows that
        // the level change went through CustomLoader.
        CustomLoader.OnLoadingInProgress += progress.Add;
        Game.Run("wait 6");
        Assert.Equal(0f, GameObject.Find("Logo").GetComponent<tk2dSprite>().color.a, 3);
        Assert.NotNull(GameObject.Find("CsMainScreenOverlay"));
        AudioSource music = GameObject.Find("music").GetComponent<AudioSource>();
        Assert.Equal("SplashAsianKitchen", music.clip.name);
        Assert.Equal(1f, music.volume, 3);

        Game.Run("tap StartButton");
        Game.Run("wait 1");
        Assert.Null(GameObject.Find("CsMainScreenOverlay"));
        // Within one wait after the tap, the camera must have moved forward from z = -10, which is
        // where the third test shows it stays when the tap is ignored.
        Assert.True(Camera.main.transform.position.z > -10f);

        Game.Run("wait 9");
        Assert.NotEmpty(progress);
        Assert.Equal(AsianKitchenSceneName.EatingLevel, Application.loadedLevelName);
        Assert.Equal(SceneType.EatingScene, SceneStepManager.GetCurrentSceneType());
    }

    [Fact]
    public void TheIntroIdlesStayInTheIntro()
    {
        Boot();
        NewRun.Run("wait 6", "tap StartButton", "wait 14", "tap MainDoor", "wait 6", "tap Cat(Clone)", "wait 5");
        Assert.Equal(SceneType.SushiScene, SceneStepManager.GetCurrentSceneType());
        Animation model = Panda.GetInstance().transform.Find("3dmodel").animation;
        // The check runs before each of 900 Game.Frame calls, so the first check happens before
        // any frame advances.
        for (int i = 0; i < 900; i++, Game.Frame())
            Assert.False(model.IsPlaying(PandaAnimations.idleRandom1) || model.IsPlaying(PandaAnimations.idleRandom2));
    }

    [Fact]
    public void TapWhileTheOverlayCoversDoesNothingAndEscapeOnTheStartScreenQuits()
    {
        Boot();
        Game.Run("wait 4.6");
        // At 4.6 the overlay still covers the screen, so the tap that follows must leave the
        // camera at z = -10 and must not request a quit.
        Assert.True(CsMainScreenOverlay.IsScreenCovering());
        Game.Run("tap StartButton");
        Game.Run("wait 6");
        Assert.Equal(-10f, Camera.main.transform.position.z, 3);
        Assert.False(Engine.QuitRequested);

        Assert.False(Game.Run("key Escape"));
        Assert.True(Engine.QuitRequested);
    }
}
