using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws random items from a list; draws are independent, so an item can come up again.
/// </summary>
public class RandomList<T>
{
	private List<T> source;

	public RandomList(List<T> source)
	{
		this.source = source;
	}

	public List<T> GetSource()
	{
		return source;
	}

	public T GetAny()
	{
		return source[Random.Range(0, source.Count)];
	}
}
