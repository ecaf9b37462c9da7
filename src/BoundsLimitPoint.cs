/*
 * A marker whose world position and axis rule are used by BoundsLimitsForDrag3d to clamp dragged
 * objects.
 */
using UnityEngine;

public class BoundsLimitPoint : MonoBehaviour
{
	public AxisLimit axisLimit;

	public Vector3 GetLimitPosition()
	{
		return transform.position;
	}
	
	public enum AxisLimit
	{
		OnXPositive,
		OnXNegative,
		OnYNegative,
		OnZ,
		OnZPositive,
		OnZAndX,
		OnXPAndYN
	}
}
