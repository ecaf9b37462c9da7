using UnityEngine;

/// <summary>
/// Copies of a vector with one coordinate replaced.
/// </summary>
public class Vector3Helper
{
	public static Vector3 ModifyX(Vector3 vector, float x)
	{
		vector.x = x;
		return vector;
	}

	public static Vector3 ModifyY(Vector3 vector, float y)
	{
		vector.y = y;
		return vector;
	}

	public static Vector3 ModifyZ(Vector3 vector, float z)
	{
		vector.z = z;
		return vector;
	}
}
