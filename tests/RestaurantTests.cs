using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The restaurant, through the player's own levels and commands: a guest at the door, its order, the way to the kitchen.</summary>
[Collection("engine")]
public class RestaurantTests
{
    /// <summary>From the start to a guest sitting at the table with its order in the thinking bubble.</summary>
    static void ToTable()
    {
        NewRun.Start();
        Game.Out = TextWriter.Null;
        Game.Start();
        foreach (string command in new[] { "wait 6", "tap StartButton", "wait 10", "tap MainDoor", "wait 6" }) Game.Run(command);
        Assert.Equal(SceneType.EatingTableScene, SceneStepManager.GetCurrentSceneType());
    }

    static string Ordered()
    {
        foreach (Transform picture in EatingSceneObjectHelper.GetInstance().animalController.thinkingBubble.transform)
            if (picture.gameObject.activeInHierarchy) return picture.name;
        return null;
    }

    [Fact]
    public void HomeSwitchesTheGuestAndATapOnTheGuestSendsThePandaToTheOrderedKitchen()
    {
        ToTable();
        Assert.NotNull(GameObject.Find("Cat(Clone)"));
        Game.Run("tap HomeButton");
        Game.Run("wait 8");
        Assert.Equal(SceneType.Start, SceneStepManager.GetCurrentSceneType());

        foreach (string command in new[] { "tap StartButton", "wait 10", "tap MainDoor", "wait 6" }) Game.Run(command);
        Assert.NotNull(GameObject.Find("Dog(Clone)"));
        string order = Ordered();
        Game.Run("tap Dog(Clone)");
        Game.Run("wait 4");
        Assert.Equal(order.ToLower() + "level", Loader.GetLoadingScene());
        Assert.Equal(order, AsianKitchenManager.GetCategoryType().ToString());
    }

    [Fact]
    public void AGuestOrdersNeitherNoneNorSteamerNorTheKitchenItJustAteFrom()
    {
        ToTable();
        AnimalControllerInEatingScene guest = EatingSceneObjectHelper.GetInstance().animalController;
        CategoryType[] orderable = { CategoryType.Soup, CategoryType.Wok, CategoryType.Sushi, CategoryType.Salad };
        foreach (CategoryType last in new[] { CategoryType.None, CategoryType.Soup, CategoryType.Salad })
        {
            AsianKitchenManager.SetCategoryType(last);
            var orders = new HashSet<string>();
            for (int i = 0; i < 60; i++)
            {
                guest.DecideWhatToEat();
                orders.Add(Ordered());
            }
            var expected = new HashSet<string>();
            foreach (CategoryType c in orderable) if (c != last) expected.Add(c.ToString());
            Assert.Equal(expected, orders);
        }
    }
}
