/*
 * Sets only the alpha of the material's _AddColor, clamped to 0..1, and keeps its RGB.
 */
using UnityEngine;

public class PotSoupRipple : MonoBehaviour {

	void Start ()
    {
	}
	
	void Update () {
	
	}

    public void SetTransparency(float a)
    {
        Color originalColor = renderer.material.GetColor("_AddColor");

        renderer.material.SetColor("_AddColor", new Color(originalColor.r, originalColor.g, originalColor.b, Mathf.Clamp01(a)));
    }
}
