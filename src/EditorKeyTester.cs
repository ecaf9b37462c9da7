/*
 * Static key query that returns false for every key passed.
 */
using UnityEngine;

public class EditorKeyTester {

	public static bool OnKeyCode(KeyCode key)
	{
		return false;
	}
}
