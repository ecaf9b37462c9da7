using UnityEngine;

public class LeafPositionInBowl : MonoBehaviour 
{

	/// <summary>
	/// Matched against LeafInSalad.ID to pick a bowl slot.
	/// </summary>
	public int ID;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
