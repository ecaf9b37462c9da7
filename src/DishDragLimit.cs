/*
 * Clamps a dragged dish against a left x border, a right z border, a table-top height and a
 * vertical plane through both borders.
 */
using UnityEngine;

public class DishDragLimit : MonoBehaviour 
{
	public Transform dishDragLeftBorder;
	public Transform dishDragRightBorder;
	public Transform tableTop;

	private Plane plane;
	private float height;

	private void Start()
	{
		// A point one unit below the right border makes the plane vertical and passes it through
		// both border points.
		Vector3 tempPoint = dishDragRightBorder.position + new Vector3(0,-1,0);
		plane = new Plane(dishDragLeftBorder.position ,dishDragRightBorder.position ,tempPoint);
	}

	public void Initialization()
	{
	}

	public void OnDishDrag(Transform dish)
	{
		LimitDishPosition(dish);
	}

	private void OnDishDragEnd()
	{
		height = 0;
	}

	private void LimitDishPosition(Transform dish)
	{
		// The minimum lift above the table grows by 0.05 per call until it exceeds 0.4, so the
		// dish rises gradually over the first moves.
		if(height <= 0.4f)
		{
			height += 0.05f;
		}

		if (dish.position.x < dishDragLeftBorder.position.x) 
		{
			dish.position = new Vector3(dishDragLeftBorder.position.x,dish.position.y,dish.position.z);
		}
		if (dish.position.z > dishDragRightBorder.position.z)
		{
			dish.position = new Vector3(dish.position.x,dish.position.y,dishDragRightBorder.position.z);
		}
		if(dish.position.y < tableTop.position.y + height)
		{
			dish.position = new Vector3(dish.position.x + tableTop.position.y - dish.position.y,tableTop.position.y + height ,dish.position.z - tableTop.position.y + dish.position.y);
		}

		// A point on the plane's negative side has a negative signed distance, so subtracting
		// distance * normal moves it forward onto the plane.
		if(!plane.GetSide(dish.position))
		{
			float distance = plane.GetDistanceToPoint(dish.position);
			Vector3 normal = plane.normal;
			dish.position -= distance * normal;
			
		}
	}
}
