/*
 * Tints the child renderer's _AddColor with the given RGB at a fixed alpha of 0.6.
 */
using UnityEngine;

public class SoupDishLiquid : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void AssignColor(Color c)
    {
        GetComponentInChildren<Renderer>().material.SetColor("_AddColor", new Color (c.r, c.g, c.b, 0.6f));
    }
}
