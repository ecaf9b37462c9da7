/*
 * Empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class BringFrontObject : MonoBehaviour 
{	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
