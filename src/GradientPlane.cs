using UnityEngine;

/// <summary>
/// A plane drawn with a vertical gradient: its material blends from bottomColor to topColor.
/// </summary>
public class GradientPlane : MonoBehaviour
{
	[SerializeField]
	private Color top = Color.white;
	[SerializeField]
	private Color bottom = Color.white;

	private void Start()
	{
		Apply();
	}

	public Color topColor
	{
		get { return top; }
		set { top = value; Apply(); }
	}

	public Color bottomColor
	{
		get { return bottom; }
		set { bottom = value; Apply(); }
	}

	private void Apply()
	{
		renderer.material.SetColor("_TopColor", top);
		renderer.material.SetColor("_BottomColor", bottom);
	}
}
