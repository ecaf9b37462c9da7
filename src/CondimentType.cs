/// <summary>
/// Garlic and chilli pieces stay where they are dropped; a condiment of any other type (None)
/// goes back to its place.
/// </summary>
public enum CondimentType
{
	None,
	Garlic,
	ChilliPiece
}
