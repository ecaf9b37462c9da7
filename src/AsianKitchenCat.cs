/*
 * Gives the cat its ingredient preferences in three tiers when Start runs, filling arrays
 * inherited from RestaurantAnimal. The arrays stay unset until Start runs after the animal is
 * created.
 */
using UnityEngine;

public class AsianKitchenCat : RestaurantAnimal {

	// Use this for initialization
	void Start () {
        // Nine favourites, five general and six nasty foods; the same twenty ingredients as the
        // dog appear here, each in exactly one tier.
        favoriteFood = new IngredientType[] { IngredientType.Eggplant, IngredientType.Fish, IngredientType.FishStick, IngredientType.ShrimpStick,
                                              IngredientType.Lemon, IngredientType.Pumpkin, IngredientType.Carrot, IngredientType.Egg, IngredientType.EggStick};
        generalFood = new IngredientType[] { IngredientType.Mushroom, IngredientType.MushroomStick, IngredientType.Tomato, IngredientType.TomatoStick, IngredientType.Sausage};
        nastyFood = new IngredientType[] { IngredientType.Onion, IngredientType.OnionStick, IngredientType.PearStick, IngredientType.CucumberStick, IngredientType.RedPepper, IngredientType.Pineapple };
    }
}
