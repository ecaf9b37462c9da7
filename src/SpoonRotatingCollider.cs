/*
 * Adds no behaviour; PotSoup finds it under the pot to reach the DragRotate3d on the same object.
 */
using UnityEngine;

public class SpoonRotatingCollider : MonoBehaviour {

	void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}
}
