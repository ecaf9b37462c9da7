/*
 * Typed wrappers around Object.FindObjectOfType(s). The single form casts with as, so it gives
 * null when no object of type T is found, and the array form copies the list form's result.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Typed forms of Object.FindObjectOfType(s): active objects only.
/// </summary>
public class UnityObjectHelper
{
	public static T FindObjectByType<T>() where T : Object
	{
		return Object.FindObjectOfType(typeof(T)) as T;
	}

	public static T[] FindObjectsByType<T>() where T : Object
	{
		return FindObjectsByTypeAsList<T>().ToArray();
	}

	public static List<T> FindObjectsByTypeAsList<T>() where T : Object
	{
		List<T> found = new List<T>();
		foreach (Object obj in Object.FindObjectsOfType(typeof(T)))
		{
			found.Add((T)obj);
		}
		return found;
	}
}
