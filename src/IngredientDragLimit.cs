/*
 * Marks a drag limit by its world position and the axis it bounds.
 */
using UnityEngine;

public class IngredientDragLimit : MonoBehaviour 
{
	public AxisLimit axisLimit;
	public enum AxisLimit { OnX, OnZ }
	
	void Start () 
    {
		
	}
	
	void Update () 
    {
	}

	public Vector3 GetLimitPosition()
	{
		return transform.position;
	}
}
