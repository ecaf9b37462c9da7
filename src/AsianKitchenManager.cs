/// <summary>
/// What the current guest ordered, kept for the whole session.
/// </summary>
public class AsianKitchenManager
{
	private static CategoryType categoryType = CategoryType.None;
	/// <summary>
	/// With vegetarian mode on, fridge slots that have a vegetarian stand-in show it instead of
	/// meat or fish. Off in this version.
	/// </summary>
	private static bool vegeterianMode = false;

	public static CategoryType GetCategoryType()
	{
		return categoryType;
	}

	public static void SetCategoryType(CategoryType category)
	{
		categoryType = category;
	}

	public static bool IsVegeterianMode()
	{
		return vegeterianMode;
	}
}
