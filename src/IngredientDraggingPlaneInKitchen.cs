/*
 * Provides a plane through this object, facing along its forward axis.
 */
using UnityEngine;

public class IngredientDraggingPlaneInKitchen : MonoBehaviour {

	void Start () 
    {		
	}
	
	void Update () 
    {
	}
	
	public Plane GetDraggingPlane()
	{
		return new Plane(transform.forward, transform.position);
	}
}
