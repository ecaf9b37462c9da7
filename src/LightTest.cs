/*
 * Switches a fridge light between a dark look and a lit look by setting this object's
 * _LightmapBlend and the _Color of a fan material and of recorded ingredient renderers.
 * TwinkleLight sets the dark look and StopLight sets the lit one.
 */
using UnityEngine;

public class LightTest : MonoBehaviour {

	Material fan;
	Renderer[] itemInFridge;
	Color lightOffColor;
	Color lightOnColor;

	// Use this for initialization
	void Start () {
		gameObject.renderer.material.SetFloat("_LightmapBlend",0);

		// sharedMaterial is the asset material, so the fan colour set here reaches every renderer
		// that uses it.
		fan = UnityObjectHelper.FindObjectByType<FanControl>().GetComponentInChildren<Renderer>().sharedMaterial;

		lightOffColor = new Color(0.22f, 0.22f, 0.22f, 1f);
		lightOnColor = new Color(0.51f, 0.51f, 0.51f, 1f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void TwinkleLight() {
		gameObject.renderer.material.SetFloat("_LightmapBlend",0);
		fan.SetColor("_Color",lightOffColor);
		foreach (Renderer r in itemInFridge) {
			r.material.SetColor("_Color",lightOffColor);
		}
		
	}

	void StopLight() {
		gameObject.renderer.material.SetFloat("_LightmapBlend",1);
		fan.SetColor("_Color",lightOnColor);
		foreach (Renderer r in itemInFridge) {
			r.material.SetColor("_Color",lightOnColor);
		}
	}

	public void RecordIngredientsMaterial() {
		// itemInFridge is filled only here, and the loops in TwinkleLight and StopLight walk it.
		itemInFridge = UnityObjectHelper.FindObjectByType<NewIngredientVerticalControler>().GetComponentsInChildren<Renderer>();
		foreach (Renderer r in itemInFridge) {
			r.material.SetColor("_Color",lightOffColor);
		}
		StopLight();
	}

	public void PlayLightAnimation() {
		animation.Play();
	}
}
