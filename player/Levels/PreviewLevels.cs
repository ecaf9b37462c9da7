// Stands in for the scene files of the developers' preview levels "animaltester", "leveltest", "minigametester", and of the loader's example menu "allexamples" with its "backbutton".
using System.Collections.Generic;
using UnityEngine;

public static class PreviewLevels
{
    /// <summary>The levels that run alone, one example button each (named after the level it loads); the game's own
    /// levels need the loader and UI levels that only the game's start loads.</summary>
    static readonly string[] exampleLevels = { "animaltester", "leveltest", "minigametester" };

    public static void Register()
    {
        Engine.RegisterLevel("animaltester", AnimalTesterLevel);
        Engine.RegisterLevel("leveltest", LevelTestLevel);
        Engine.RegisterLevel("minigametester", MiniGameTesterLevel);
        Engine.RegisterLevel("allexamples", AllExamples);
        Engine.RegisterLevel("backbutton", BackButton);
    }

    /// <summary>The two guests and the panda from their prefabs before the test camera, a touch panel behind them, both button sets shown.</summary>
    static void AnimalTesterLevel()
    {
        Camera cam = Kit.Cam(Kit.Obj("Main Camera", null, 0f, 1f, -8f), true);
        GameObject panel = Kit.Obj("TouchPanel", null, 0f, 1f, 4f);
        Kit.Box(panel, 30f, 20f, 0.1f);
        RestaurantAnimal[] animals = { Guest("Cat", -2.5f), Guest("Dog", 2.5f) };
        // A panda placed in a scene removes itself (Panda.Start): the one kept is the game's own, from its prefab.
        Panda panda = Panda.GetInstance();
        panda.transform.position = new Vector3(0f, 0f, 1.5f);
        Kit.Add<AnimalTester>(Kit.Obj("AnimalTester"), "testObject", Kit.Obj("TestObject", null, 0f, 3f, 2f),
            "animals", new List<RestaurantAnimal>(animals), "drPanda", panda, "testCamera", cam, "touchPanel", panel.GetComponent<Collider>(),
            "showAnimalButton", true, "showPandaButton", true);
        Kit.Wake();
    }

    static RestaurantAnimal Guest(string prefab, float x)
    {
        GameObject guest = (GameObject)Object.Instantiate(Resources.Load<GameObject>("prefab/" + prefab));
        guest.transform.position = new Vector3(x, 0f, 0f);
        return guest.GetComponent<RestaurantAnimal>();
    }

    /// <summary>A lever turning about its pivot, its "Sphere" end held by the pointer, clockwise a quarter turn at most.</summary>
    static void LevelTestLevel()
    {
        Camera cam = Kit.Cam(Kit.Obj("Main Camera", null, 0f, 0f, -10f), true);
        GameObject lever = Kit.Obj("Lever");
        Kit.Touchable(lever, 0.5f, 3f).GetComponent<BoxCollider>().center = new Vector3(0f, 1.5f, 0f);
        Kit.Obj("Sphere", lever.transform, 0f, 3f, 0f);
        Kit.Add<LevelTest>(lever, "RotateCamera", cam, "minAngle", -90f, "maxAngle", 0f);
        Kit.Wake();
    }

    /// <summary>A tester and three steps, made out of id order, each with its mid, front and behind cameras.</summary>
    static void MiniGameTesterLevel()
    {
        Kit.Add<MiniGameTester>(Kit.Obj("MiniGameTester"));
        foreach (int id in new[] { 2, 0, 1 })
        {
            GameObject step = Kit.Obj("Step" + id);
            Kit.Add<GameStepInfo>(step, "id", id,
                "camera", Kit.Cam(Kit.Obj("Camera", step.transform, 4f + 10f * id, 1f, -10f), false),
                "frontCamera", Kit.Cam(Kit.Obj("FrontCamera", step.transform, 4f + 10f * id, 1f, -9f), false),
                "behindCamera", Kit.Cam(Kit.Obj("BehindCamera", step.transform, 4f + 10f * id, 1f, -11f), false));
            step.AddComponent<PreviewStep>();
        }
        Kit.Wake();
    }

    static void AllExamples()
    {
        Kit.Cam(Kit.Obj("Main Camera", null, 0f, 0f, -10f), true);
        Kit.Add<ExampleLoader>(Kit.Obj("ExampleLoader"));
        for (int i = 0; i < exampleLevels.Length; i++)
            ExampleButton(exampleLevels[i], -2f + 2f * i);
        Kit.Wake();
    }

    /// <summary>Added to the first level loaded from the menu: a button back to it in the top left corner, seen by a
    /// camera of its own, clear of what the preview's own camera shows at the centre.</summary>
    static void BackButton()
    {
        Kit.Cam(Kit.Obj("BackButtonCamera", null, 100f, 0f, -10f), false, 10f);
        ExampleButton("allexamples", 94f, 4.5f);
        Kit.Wake();
    }

    static void ExampleButton(string scene, float x, float y = 0f)
    {
        GameObject button = Kit.Obj(scene, null, x, y, 0f);
        Kit.Touchable(button, 1.5f, 1f);
        Kit.Add<ExampleButton>(button, "scene", scene);
    }
}

/// <summary>Stands in for a step's own script in the tester's scene: hears the manager's messages.</summary>
public class PreviewStep : MonoBehaviour
{
    void PrepareStep() { Debug.Log(name + ": PrepareStep"); }
    void StartStep() { Debug.Log(name + ": StartStep"); }
}
