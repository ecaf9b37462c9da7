/*
 * Has only empty Start and Update methods, so it adds no behaviour.
 */
using UnityEngine;

public class SoupRotatingCollider : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
