using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A named path for iTween's "path" option: its nodes are the children of this object, in order.
/// </summary>
public class BetterItweenPath : MonoBehaviour
{
	public string pathName;

	/// <summary>
	/// Nodes of the active path of that name, or null when there is none.
	/// </summary>
	public static Transform[] GetPath(string name)
	{
		foreach (BetterItweenPath path in UnityObjectHelper.FindObjectsByType<BetterItweenPath>())
		{
			if (path.pathName == name)
			{
				List<Transform> nodes = new List<Transform>();
				foreach (Transform node in path.transform)
				{
					nodes.Add(node);
				}
				return nodes.ToArray();
			}
		}
		return null;
	}
}
