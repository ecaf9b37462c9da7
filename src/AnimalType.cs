/// <summary>
/// Guest animals; the names match the prefabs under Resources/prefab.
/// </summary>
public enum AnimalType
{
	None,
	Cat,
	Dog
}
