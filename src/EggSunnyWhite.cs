using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Egg white piece that owns a yolk child and passes it on when cut.
/// </summary>
public class EggSunnyWhite : MonoBehaviour {

	private EggSunnyYellow yellowChild;
	// Use this for initialization
	
	void Start () {
		yellowChild = GetComponentInChildren<EggSunnyYellow>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Resets the components.
	/// </summary>
	public void ResetComponents()
	{
		Component[] components = transform.GetComponents<Component>();
		foreach(Component component in components)
		{
			bool isTransform = component is Transform;
			bool isRenderer = component is MeshFilter || component is MeshRenderer;
			bool isSelf = component is EggSunnyWhite;
			bool isCollider = component is Collider;
			bool isRigidbody = component is Rigidbody;
			// Rigidbody is not in the keep list, so it is destroyed along with other added
			// scripts.
			if(isTransform || isRenderer || isSelf || isCollider)
			{
				continue;
			}
			// Immediate destruction so the components are gone before the same frame continues.
			DestroyImmediate(component);
		}
	}

	public void SetYellowChild(EggSunnyYellow yellowPart)
	{
		yellowChild = yellowPart;
		yellowPart.transform.parent = transform;
	}
	
	public EggSunnyYellow DetachYellowChild()
	{
		yellowChild = GetComponentInChildren<EggSunnyYellow>();
		if(yellowChild != null)
		{
			// The yolk moves up to the white's parent, leaving the white without it.
			yellowChild.transform.parent = transform.parent;
		}
		return yellowChild;
	}

	/// <summary>
	/// Cuts the yellow.
	/// </summary>
	/// <param name="cutPlane">Cut plane.</param>
	/// <param name="newWhiteParts">New white parts.</param>
	public void CutYellow(Plane cutPlane, List<GameObject> newWhiteParts)
	{
		if(newWhiteParts.Count > 2)
		{
			Debug.Log("unnormal cutting: " + newWhiteParts.Count);
		}

		if(yellowChild != null)
		{
			// Only a clean two-way cut redistributes the yolk; any other count keeps it under this
			// white.
			if(newWhiteParts.Count == 2)
			{
				// how to determine which yellow piece corresponds two the white egg pieces?
				// how about check the bounds of white and yellow pieces intersect or not?
				bool eachHasOneYellow = true;
				int yellowChildIndex = -1;
				for(int i = 0; i < newWhiteParts.Count; i++)
				{
					// A yolk outside any part's bounds means it was not split across both halves.
					if(!yellowChild.renderer.bounds.Intersects(newWhiteParts[i].renderer.bounds))
					{
						eachHasOneYellow = false;
					}
					else
					{
						yellowChildIndex = i;
					}
				}

				if(eachHasOneYellow)
				{
					ShatterTool shatter = yellowChild.GetComponent<ShatterTool>();
					// The yolk is split with the same plane as the white.
					List<GameObject> results = shatter.Split(new Plane[]{cutPlane});

					if(results.Count > 0)
					{
						// need to determine whether part yellow survives in results
						AttachYellowsToWhiteParts(results, newWhiteParts, cutPlane);
					}
					else
					{
						Debug.LogError("results is empty!");
					}
				}
				else
				{
					// yellow part cut manually, eachHasnot one yellow
					List<GameObject> yellowList = new List<GameObject>();
					yellowList.Add(yellowChild.gameObject);
					AttachYellowsToWhiteParts(yellowList,
					                          newWhiteParts, cutPlane);
				}
			}
			else
			{
				yellowChild.transform.parent = transform;
			}
		}
	}

	private void AttachYellowsToWhiteParts(List<GameObject> yellowPieces,
	                                       List<GameObject> newWhiteParts,
	                                       Plane cuttingPlane)
	{
		// Needs at least two white parts; otherwise nothing is attached.
		if(yellowPieces.Count > 0 && newWhiteParts.Count > 1)
		{
			GameObject yellowPiece = yellowPieces[0];
			Vector3 yellowCenter = yellowPiece.renderer.bounds.center;
			int yellowAttachIndex = 0;
			bool yellowPieceSide = cuttingPlane.GetSide(yellowCenter);
			for(int i = 0; i < newWhiteParts.Count; i++)
			{
				Vector3 center = newWhiteParts[i].renderer.bounds.center;
				bool side = cuttingPlane.GetSide(center);
				// The first white part on the same side of the plane as the yolk piece receives
				// it; if none matches, part 0 does.
				if(side == yellowPieceSide)
				{
					yellowAttachIndex = i;
					break;
				}
			}
			// attach yellow part to suitable gameObject
			newWhiteParts[yellowAttachIndex].GetComponent<EggSunnyWhite>().SetYellowChild(yellowPiece.GetComponent<EggSunnyYellow>());
			if(yellowPieces.Count > 1)
			{
				for(int i = 0; i < newWhiteParts.Count; i++)
				{
					if(i != yellowAttachIndex)
					{
						// A second yolk piece goes to every other white part, so with more than
						// two parts they would all reparent the same piece in turn.
						newWhiteParts[i].GetComponent<EggSunnyWhite>().SetYellowChild(yellowPieces[1].GetComponent<EggSunnyYellow>());
					}
				}
			}
		}
	}

}
