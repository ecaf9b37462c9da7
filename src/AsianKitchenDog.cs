/*
 * Gives the dog its ingredient preferences in three tiers when Start runs, filling arrays
 * inherited from RestaurantAnimal. The arrays stay unset until Start runs after the animal is
 * created.
 */
using UnityEngine;

public class AsianKitchenDog : RestaurantAnimal {

	void Start ()
    {
        // Eight favourites, five general and seven nasty foods; the same twenty ingredients as the
        // cat appear here, each in exactly one tier, mostly in a different tier.
        favoriteFood = new IngredientType[] { IngredientType.Tomato, IngredientType.TomatoStick, IngredientType.Mushroom, IngredientType.MushroomStick,
                                              IngredientType.Egg, IngredientType.EggStick, IngredientType.Sausage, IngredientType.Pineapple };
        generalFood = new IngredientType[] { IngredientType.Onion, IngredientType.OnionStick, IngredientType.CucumberStick, IngredientType.RedPepper, IngredientType.Carrot };
        nastyFood = new IngredientType[] { IngredientType.Eggplant, IngredientType.Fish, IngredientType.FishStick, IngredientType.ShrimpStick, IngredientType.PearStick,
                                            IngredientType.Lemon, IngredientType.Pumpkin };
    }
}
