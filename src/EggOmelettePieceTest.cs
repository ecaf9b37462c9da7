/*
 * Test piece that finds the scene's EggOmeletteTest in Start, and on each DetachFromEgg moves
 * under it and becomes a solid physics body.
 */
using UnityEngine;

public class EggOmelettePieceTest : MonoBehaviour
{
	private EggOmeletteTest eggOmelette;
	private int currentStiredTimes;
	private int maxStiredTimes = 5;
	private bool isDetached;
	public int detahPriority;
	// Use this for initialization
	void Start ()
	{
		// The upper bound is excluded, so this gives 4 to 12.
		maxStiredTimes = Random.Range(4,13);
		eggOmelette = UnityObjectHelper.FindObjectByType<EggOmeletteTest>();
	}
	
	// Update is called once per frame
	void Update ()
	{

	}


	private void OnCollisionStay(Collision col)
	{
		
	}
	
	public void DetachFromEgg ()
	{
		gameObject.transform.parent = eggOmelette.transform;
		
		rigidbody.isKinematic = false;
		collider.isTrigger = false;

	}
}
