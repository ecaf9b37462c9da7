/*
 * Starts one developer preview level or the example menu by name and drives it with commands and
 * single frames. Open resets the run, discards the game's output, starts the game at that level
 * and checks it is the loaded one. The tests cover the animal tester's pointer-following heads,
 * clip buttons and moving panda, the lever test's turn and limit, and the minigame tester's step
 * manager and camera. They also cover the menu loading a preview and coming back.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The developers' preview levels and the loader's example menu, each started alone by its name as the player does.</summary>
[Collection("engine")]
public class PreviewTests
{
    static void Open(string level)
    {
        NewRun.Start();
        Game.Out = TextWriter.Null;
        Game.Start(level);
        Assert.Equal(level, Application.loadedLevelName);
    }

    [Fact]
    public void ClipButtonsPlayOnTheGuestsAndThePandaHeadsFollowTheHeldPointerAndThePandaGoesToAndFro()
    {
        Open("animaltester");
        Transform eye = GameObject.Find("LeftEye").transform;
        Vector3 before = eye.position;
        Game.Run("drag TouchPanel by -300 -150 1");
        // A one-second held drag across the touch panel must move the eye by more than 0.2 units.
        Assert.True(Vector3.Distance(before, eye.position) > 0.2f);

        // The first button of each set (columns of eight from the top left; the panda's from x = 700).
        Game.Run("click 50 739");
        Game.Run("click 740 739");
        // After the two clicks, both guests' models play the bad clip and the panda's plays
        // cookingIdle.
        foreach (string guest in new[] { "Cat(Clone)", "Dog(Clone)" })
            Assert.True(GameObject.Find(guest).transform.Find("3dmodel").animation.IsPlaying(AnimalAnimations.bad));
        Transform panda = GameObject.Find("Panda(Clone)").transform;
        Assert.True(panda.Find("3dmodel").animation.IsPlaying(PandaAnimations.cookingIdle));

        // least starts at 0 and most at -3. The assert can only pass if, during 180 frames, the
        // panda's x goes below -2.9 and above -0.5.
        float least = 0f, most = -3f;
        for (int i = 0; i < 180; i++) { Game.Frame(); least = Mathf.Min(least, panda.position.x); most = Mathf.Max(most, panda.position.x); }
        Assert.True(least < -2.9f && most > -0.5f);
    }

    [Fact]
    public void DraggingTheLeverTurnsIt()
    {
        Open("leveltest");
        // A 150 pixel drag to the right swings the sphere past x 2 and below y 2.
        Game.Run("drag Lever by 150 0");
        Vector3 sphere = GameObject.Find("Sphere").transform.position;
        Assert.True(sphere.x > 2f && sphere.y < 2f);
    }

    [Fact]
    public void TheLeverStopsAtItsLimitAndReportsHowFarItTurned()
    {
        Open("leveltest");
        // A drag well past the limit leaves the sphere at (3, 0) within 0.01. The lever then
        // reports 0 percent rotated.
        Game.Run("drag Lever by 150 -300");
        Vector3 sphere = GameObject.Find("Sphere").transform.position;
        Assert.True(Mathf.Abs(sphere.x - 3f) < 0.01f && Mathf.Abs(sphere.y) < 0.01f);
        Assert.Equal(0f, GameObject.Find("Lever").GetComponent<LevelTest>().GetPercentageRotated(), 3);
    }

    [Fact]
    public void TesterMakesOneManagerThatRunsTheLowestIdStepAndMovesTheCamerasThere()
    {
        // Open runs inside the captured block, so the log includes what the game writes while the
        // level starts.
        string text = NewRun.Logged(() =>
        {
            Open("minigametester");
            Game.Run("wait 1.5");
        });
        // Exactly one GameStepManager exists, and the camera has moved to (4, 1, -10).
        Assert.Single(UnityEngine.Object.FindObjectsOfType<GameStepManager>());
        Assert.Equal(new Vector3(4f, 1f, -10f), Camera.main.transform.position);
        Assert.True(text.IndexOf("Step0: PrepareStep") < text.IndexOf("Step0: StartStep"));
        Assert.DoesNotContain("Step1", text);
        Assert.DoesNotContain("Step2", text);
    }

    [Fact]
    public void MenuButtonLoadsItsPreviewThatRunsThereAndTheAddedBackButtonReturns()
    {
        Open("allexamples");
        // The log covers only the preview and the return to the menu. The menu's own start is
        // outside it.
        string log = NewRun.Logged(() =>
        {
            NewRun.Run("tap leveltest", "wait 2", "drag Lever by 150 0");
            Assert.Equal("leveltest", Application.loadedLevelName);
            Assert.True(GameObject.Find("Sphere").transform.position.x > 2f);
            NewRun.Run("tap allexamples", "wait 2");
        });
        Assert.Equal("allexamples", Application.loadedLevelName);
        // After the return, the menu's leveltest object is found again and nothing logged contains
        // "Error".
        Assert.NotNull(GameObject.Find("leveltest"));
        Assert.DoesNotContain("Error", log);
    }
}
