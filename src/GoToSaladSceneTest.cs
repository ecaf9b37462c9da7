using UnityEngine;

public class GoToSaladSceneTest : MonoBehaviour 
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
	/// Nothing is handled on touch.
	/// </summary>
	void OnTouch()
	{
	}
}
