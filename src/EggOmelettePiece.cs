/*
 * One detachable omelette piece: DetachFromEgg moves it under the EggOmelette held in eggOmelette
 * and turns on its physics the first time; later calls change nothing.
 */
using UnityEngine;

public class EggOmelettePiece : MonoBehaviour
{
	private int currentStiredTimes;
	private int maxStiredTimes = 5;
	private bool isDetached;
	public EggOmelette eggOmelette;
	public int detahPriority;
	// Use this for initialization
	void Start () 
	{
		// The integer Random.Range excludes its upper bound, so this gives 4 to 12.
		maxStiredTimes = Random.Range(4,13);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void DetachFromEgg ()
	{
		
		if (isDetached == false) {
			gameObject.transform.parent = eggOmelette.transform;
			rigidbody.isKinematic = false;
			rigidbody.drag = 1;
			collider.isTrigger = false;
			if (GetComponent<PhysicDrag3d>() != null) {
				GetComponent<PhysicDrag3d>().enabled = true;
			}
		}
		isDetached = true;

	}
}
