using UnityEngine;

public class SaladScene : AsianKitchenScene {
	
	public SaladFinalUtensil saladFinalUtensil;	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	override public void InitializeScene ()
	{
			
	}
	
	/// <summary>
	/// Keeps the bowl from taking touches until the final stage starts.
	/// </summary>
	override public void StartScene ()
	{
		
		saladFinalUtensil.DesactivateCollider();
		
	}
}
