/*
 * Keeps dragged objects inside limits set by child BoundsLimitPoint markers. Objects are
 * registered through AddListenerForGameObject, which hooks their Drag3d drag event. On each drag,
 * unless limits are switched off, the object is clamped against every marker in turn. Each clamp
 * is offset by half the object's renderer bounds, so the object's edge, not its centre, stops at
 * the marker.
 */
using UnityEngine;

public class BoundsLimitsForDrag3d : MonoBehaviour
{
	private BoundsLimitPoint[] dragLimits;
	private bool enableLimit = true;

	private void Awake()
	{
		// Markers are gathered once here; markers added later are not seen.
		dragLimits = GetComponentsInChildren<BoundsLimitPoint>();
	}

	public void OnDrag(Drag3d drag3d)
	{
		if(enableLimit)
		{
			limitGameObjectPosition(drag3d.gameObject);
		}
	}

	private void limitGameObjectPosition(GameObject gameObject)
	{
		// Extents are world-space half sizes of the first child renderer only. For example, a
		// marker at x = 2 and a half width of 0.5 cap the centre at x = 1.5.
		float halfWidthX = gameObject.GetComponentInChildren<Renderer>().bounds.extents.x;
		float halfLengthZ = gameObject.GetComponentInChildren<Renderer>().bounds.extents.z;
		float halfHeight = gameObject.GetComponentInChildren<Renderer>().bounds.extents.y;

		// Markers are applied in array order, so a later marker can move the object again after an
		// earlier one has clamped it.
		foreach(BoundsLimitPoint dragLimit in dragLimits)
		{
			if(dragLimit.axisLimit == BoundsLimitPoint.AxisLimit.OnXPositive)
			{
				if(gameObject.transform.position.x > dragLimit.GetLimitPosition().x - halfWidthX)
				{
					gameObject.transform.position = Vector3Helper.ModifyX(gameObject.transform.position, dragLimit.GetLimitPosition().x - halfWidthX);
				}
			}

			if(dragLimit.axisLimit == BoundsLimitPoint.AxisLimit.OnXNegative)
			{
				if(gameObject.transform.position.x < dragLimit.GetLimitPosition().x + halfWidthX)
				{
					gameObject.transform.position = Vector3Helper.ModifyX(gameObject.transform.position, dragLimit.GetLimitPosition().x + halfWidthX);
				}
			}

			if(dragLimit.axisLimit == BoundsLimitPoint.AxisLimit.OnZ)
			{
				if(gameObject.transform.position.z < dragLimit.GetLimitPosition().z + halfLengthZ)
				{
					gameObject.transform.position = Vector3Helper.ModifyZ(gameObject.transform.position, dragLimit.GetLimitPosition().z + halfLengthZ);
				}
			}

			if(dragLimit.axisLimit == BoundsLimitPoint.AxisLimit.OnYNegative)
			{
				if(gameObject.transform.position.y < dragLimit.GetLimitPosition().y + halfHeight)
				{
					gameObject.transform.position = Vector3Helper.ModifyY(gameObject.transform.position, dragLimit.GetLimitPosition().y + halfHeight);
				}
			}

			if(dragLimit.axisLimit == BoundsLimitPoint.AxisLimit.OnZPositive)
			{
				if(gameObject.transform.position.z > dragLimit.GetLimitPosition().z - halfLengthZ)
				{
					gameObject.transform.position = Vector3Helper.ModifyZ(gameObject.transform.position, dragLimit.GetLimitPosition().z - halfLengthZ);
				}
			}
			// The z cap applies only while the object is also past the marker's x limit, which
			// blocks a corner region rather than a whole side.
			if (dragLimit.axisLimit == BoundsLimitPoint.AxisLimit.OnZAndX) 
			{
				if (gameObject.transform.position.z > dragLimit.GetLimitPosition().z - halfLengthZ) 
				{
					if(gameObject.transform.position.x > dragLimit.GetLimitPosition().x - halfWidthX)
					{
						gameObject.transform.position = Vector3Helper.ModifyZ(gameObject.transform.position, dragLimit.GetLimitPosition().z - halfLengthZ);
					}
				}
			}

			// In the same way, y is raised to the floor only where x is past the marker.
			if (dragLimit.axisLimit == BoundsLimitPoint.AxisLimit.OnXPAndYN) 
			{
				if (gameObject.transform.position.y < dragLimit.GetLimitPosition().y + halfHeight) 
				{
					if(gameObject.transform.position.x > dragLimit.GetLimitPosition().x - halfWidthX)
					{
						gameObject.transform.position = Vector3Helper.ModifyY(gameObject.transform.position, dragLimit.GetLimitPosition().y + halfHeight);
					}
				}
			}

		}
	}

	/// <summary>
	/// Objects without a Drag3d are skipped without error.
	/// </summary>
	public void AddListenerForGameObject(GameObject gameObject)
	{
		Drag3d drag3d = gameObject.GetComponent<Drag3d>();
		if(drag3d != null)
		{
			drag3d.OnDrag += OnDrag;
		}
	}

	public void RemoveListenerForGameObject(GameObject gameObject)
	{
		Drag3d drag3d = gameObject.GetComponent<Drag3d>();
		if(drag3d != null)
		{
			drag3d.OnDrag -= OnDrag;
		}
	}

	/// <summary>
	/// Switching limits off leaves the handlers attached; drags just skip the clamping.
	/// </summary>
	public void EnableLimit(bool flag)
	{
		enableLimit = flag;
	}
}
