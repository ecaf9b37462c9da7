using UnityEngine;

/// <summary>
/// State model for a peeled boiled egg.
/// </summary>
public class EggBoiledWithoutShell : IEggStateModel 
{
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Boiled egg has no cooked colour to show, so frying level is ignored.
	/// </summary>
	public override void SetCookedLevel (float friedLevel)
	{
	}
	
	
}
