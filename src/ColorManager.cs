using UnityEngine;

/// <summary>
/// Colour of the soup in the pot (the "_AddColor" of this object's material). While playing, the
/// colour moves from the water colour toward the mix colour of the ingredients at ColorChangeSpeed
/// per second; milk makes the soup fully opaque.
/// </summary>
public class ColorManager : MonoBehaviour {

	public float colorChangeSpeed = 0.05f;
	private Color initialColor;
	private Color toMixColor;
	private bool playing = false;
	private bool isMilk = false;

	public float ColorChangeSpeed {
		get { return colorChangeSpeed; }
		set { colorChangeSpeed = value; }
	}

	void Start () {
		initialColor = renderer.material.GetColor("_AddColor");
		toMixColor = initialColor;
	}

	void Update () {
		if(!playing) {
			return;
		}
		Color target = toMixColor;
		if(isMilk) {
			target.a = 1f;
		}
		Color current = renderer.material.GetColor("_AddColor");
		float step = colorChangeSpeed * Time.deltaTime;
		current.r = Mathf.MoveTowards(current.r, target.r, step);
		current.g = Mathf.MoveTowards(current.g, target.g, step);
		current.b = Mathf.MoveTowards(current.b, target.b, step);
		current.a = Mathf.MoveTowards(current.a, target.a, step);
		renderer.material.SetColor("_AddColor", current);
	}

	public void PlayColorChange() {
		playing = true;
	}

	public void PauseColorChange() {
		playing = false;
	}

	public void ResetColor() {
		playing = false;
		isMilk = false;
		toMixColor = initialColor;
		renderer.material.SetColor("_AddColor", initialColor);
	}

	public void SetToMilk() {
		isMilk = true;
	}

	public void SetToMixColor(Color color) {
		toMixColor = color;
	}

	public Color GetToMixColor() {
		return toMixColor;
	}
}
