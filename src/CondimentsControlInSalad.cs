using UnityEngine;

public class CondimentsControlInSalad : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		
	}
	
	public void ListenToCondiments(ICondiment[] condiments)
	{
		foreach(ICondiment condiment in condiments)
		{
			condiment.OnCondimentInDish += OnCondimentInDish;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void OnCondimentInDish(ICondiment condiment)
	{
		if( condiment as ObjectCondiment != null )
		{
			InitialCondiment(condiment);
		}
	}
	
	void InitialCondiment(ICondiment condiment)
	{
		// With ObjectCondiment and Drag3d removed and a gravity Rigidbody added, the object falls
		// as a plain physics body and can no longer be dragged.
		Destroy (condiment.GetComponent<ObjectCondiment>());
		Destroy (condiment.GetComponent<Drag3d>());
		condiment.transform.parent = null;
		
		condiment.collider.isTrigger = false;
		condiment.gameObject.collider.isTrigger = false;
		Rigidbody rigidBody = condiment.gameObject.AddComponent<Rigidbody>();
		rigidBody.useGravity =true;
		rigidBody.velocity = Vector3.zero;
	}
}
