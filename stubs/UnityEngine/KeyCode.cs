// Stand-in for the Unity engine: KeyCode, the keys the game asks for, with Unity's numeric values.
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27, F = 102, M = 109
	}
}
