/*
 * Plays the restaurant from the start screen through typed commands. ToTable brings a guest to the
 * table. Guest and Ordered read the current guest's spawned name and the active picture in its
 * thinking bubble. OrderAndGoToTheKitchen registers a kitchen level that holds only an
 * AsianKitchenScene, then taps the guest. HandBack builds a dish that survives the load and goes
 * directly to the eating scene. An order name serves as a category, as a level name (lowercased
 * plus "level") and as a scene type (plus "Scene").
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The restaurant, through the player's own levels and commands: a guest at the door, its order, the dish a kitchen hands back, the pay, the next guest.</summary>
[Collection("engine")]
public class RestaurantTests
{
    /// <summary>From the start to a guest sitting at the table with its order in the thinking bubble.</summary>
    static void ToTable()
    {
        NewRun.Start();
        Game.Out = TextWriter.Null;
        Game.Start();
        // The waits cover the start screen, the walk to the door and the guest sitting down. The
        // test expects the eating table scene after them.
        foreach (string command in new[] { "wait 6", "tap StartButton", "wait 10", "tap MainDoor", "wait 6" }) Game.Run(command);
        Assert.Equal(SceneType.EatingTableScene, SceneStepManager.GetCurrentSceneType());
    }

    /// <summary>The guest's name, for the commands: its prefab's.</summary>
    static string Guest()
    {
        // Spawned objects carry "(Clone)", so the guest's object name is its animal type followed
        // by that suffix.
        return AnimalManager.GetAnimalType() + "(Clone)";
    }

    static string Ordered()
    {
        // The order is the first thinking-bubble child active in the hierarchy. Ordered returns
        // null when no picture is showing.
        foreach (Transform picture in EatingSceneObjectHelper.GetInstance().animalController.thinkingBubble.transform)
            if (picture.gameObject.activeInHierarchy) return picture.name;
        return null;
    }

    [Fact]
    public void HomeSwitchesTheGuestAndATapOnTheGuestSendsThePandaToTheOrderedKitchen()
    {
        ToTable();
        string first = Guest();
        // Home returns to the start screen within eight seconds. The next visit brings a different
        // guest.
        Game.Run("tap HomeButton");
        Game.Run("wait 8");
        Assert.Equal(SceneType.Start, SceneStepManager.GetCurrentSceneType());

        foreach (string command in new[] { "tap StartButton", "wait 10", "tap MainDoor", "wait 6" }) Game.Run(command);
        Assert.NotEqual(first, Guest());
        string order = Ordered();
        Game.Run("tap " + Guest());
        Game.Run("wait 4");
        // Tapping the guest asks the loader for the order's level, e.g. "Soup" gives "souplevel",
        // and sets the matching category.
        Assert.Equal(order.ToLower() + "level", Loader.GetLoadingScene());
        Assert.Equal(order, AsianKitchenManager.GetCategoryType().ToString());
    }

    [Fact]
    public void AGuestOrdersNeitherNoneNorSteamerNorTheKitchenItJustAteFrom()
    {
        ToTable();
        AnimalControllerInEatingScene guest = EatingSceneObjectHelper.GetInstance().animalController;
        CategoryType[] orderable = { CategoryType.Soup, CategoryType.Wok, CategoryType.Sushi, CategoryType.Salad };
        // For each previous category, 60 decisions must cover exactly the four orderable ones
        // minus it. For example, last Soup expects {Wok, Sushi, Salad}, while last None expects
        // all four.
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

    /// <summary>Orders (a tap on the guest) and goes to the kitchen's level, here a level with only its scene.</summary>
    static void OrderAndGoToTheKitchen()
    {
        // Enum.Parse throws ArgumentException if the order plus "Scene" names no SceneType.
        SceneType kitchen = (SceneType)System.Enum.Parse(typeof(SceneType), Ordered() + "Scene");
        Engine.RegisterLevel(Ordered().ToLower() + "level", () => { Kit.Add<AsianKitchenScene>(Kit.Obj("Kitchen"), "sceneType", kitchen); Kit.Wake(); });
        Game.Run("tap " + Guest());
        Game.Run("wait 5");
        Assert.Equal(kitchen, SceneStepManager.GetCurrentSceneType());
    }

    /// <summary>The kitchen hands back its dish as FinalScene does: kept across the load, then the eating scene.</summary>
    static DishBase HandBack(IngredientType ingredient, bool finished)
    {
        GameObject go = Kit.Obj("Dish");
        Kit.Touchable(go, 1f, 0.4f);
        go.AddComponent<Drag3d>();
        // The piece is a Tomato component with its ingredientType field overwritten, so one
        // component type can carry any ingredient.
        IngredientBase piece = Kit.Add<Tomato>(Kit.Obj("Piece", go.transform), "ingredientType", ingredient);
        DishBase dish = go.AddComponent<DishBase>();
        Kit.Wake();
        // The ingredient is added only after Kit.Wake.
        dish.AddIngredientToList(piece);
        if (finished) dish.FinishDish();
        // DontDestroyOnLoad keeps the dish across the move into the eating scene.
        Object.DontDestroyOnLoad(go);
        SceneStepManager.GoToScene(SceneType.EatingScene, TransitionType.Directly);
        Game.Run("wait 5");
        return dish;
    }

    [Fact]
    public void AFinishedDishIsServedEatenAndPaidForAndTheNextGuestComes()
    {
        ToTable();
        string order = Ordered(), first = Guest();
        // The guest's first favourite food makes a dish it will eat.
        IngredientType liked = AnimalManager.GetAnimal().GetFavoriteFood()[0];
        OrderAndGoToTheKitchen();
        DishBase dish = HandBack(liked, true);
        // Dropped on the guest, the dish is eaten and dirty after nine seconds.
        Game.Run("drag Dish " + Guest());
        Game.Run("wait 9");
        Assert.True(dish.IsDirty());
        Game.Run("drag Dish DishTray");
        Game.Run("wait 3");
        // Unity's == treats a destroyed object as null, though the reference itself is not null,
        // which is why == is used rather than Assert.Null.
        Assert.True(dish == null);
        Game.Run("tap Coins");
        Game.Run("wait 12");
        Game.Run("tap MainDoor");
        Game.Run("wait 6");
        Assert.NotEqual(first, Guest());
        // Paying and opening the door bring a new guest with a different order.
        Assert.NotEqual(order, Ordered());
        // Once the restaurant is left, its guest controller hears no more touches.
        OrderAndGoToTheKitchen();
        // The private static event field is null when nothing is subscribed, hence the null check
        // and the empty array.
        var touches = (System.Delegate)typeof(UnityInputDetectorBehaviour).GetField("OnTouchAnywhere", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        Assert.DoesNotContain(touches?.GetInvocationList() ?? new System.Delegate[0], h => h.Target is AnimalControllerInEatingScene);
    }

    [Fact]
    public void AnUnfinishedOrRefusedDishIsThrownAwayAndTheGuestOrdersAgain()
    {
        ToTable();
        // The guest's first nasty food makes a finished dish it refuses.
        IngredientType nasty = AnimalManager.GetAnimal().GetNastyFood()[0];
        OrderAndGoToTheKitchen();
        DishBase unfinished = HandBack(IngredientType.Tomato, false);
        // An unfinished dish is gone as soon as the eating scene is reached, and the guest shows
        // an order again.
        Assert.True(unfinished == null);
        Assert.NotNull(Ordered());
        OrderAndGoToTheKitchen();
        DishBase refused = HandBack(nasty, true);
        // The refused dish is dropped on the guest, then taken to the recycle bin, after which it
        // is destroyed and a new order shows.
        Game.Run("drag Dish " + Guest() + " 0.5");
        Game.Run("wait 2");
        Game.Run("drag Dish RecycleBin");
        Game.Run("wait 3");
        Assert.True(refused == null);
        Assert.NotNull(Ordered());
    }
}
