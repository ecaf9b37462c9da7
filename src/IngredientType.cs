/// <summary>
/// What an ingredient is; the animals' favourite, general and nasty food lists are made of these.
/// </summary>
public enum IngredientType
{
	Carrot,
	CucumberStick,
	Egg,
	EggStick,
	Eggplant,
	Fish,
	FishStick,
	Lemon,
	Mushroom,
	MushroomStick,
	Onion,
	OnionStick,
	PearStick,
	Pineapple,
	Pumpkin,
	RedPepper,
	Sausage,
	ShrimpStick,
	Tomato,
	TomatoStick,
	// The fridge's fruit and vegetables that have a class of their own but no place in the animals' lists.
	Kiwi,
	Orange,
	Strawberry,
	Zuchinni
}
