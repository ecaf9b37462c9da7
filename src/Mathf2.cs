using UnityEngine;

public class Mathf2
{
	/// <summary>
	/// A random int from min to max, both included (Random.Range leaves out its upper bound for
	/// ints).
	/// </summary>
	public static int BetterRandomInt(int min, int max)
	{
		return Random.Range(min, max + 1);
	}
}
