/// <summary>
/// Dishes a guest can order. Each value but None has a SceneType named after it plus "Scene".
/// </summary>
public enum CategoryType
{
	None,
	Soup,
	Steamer,
	Wok,
	Sushi,
	Salad
}
