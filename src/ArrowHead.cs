/*
 * Animates a hint arrow by scrolling the main texture of the first child renderer vertically.
 * Callers pick a direction with the public setters, and Update then moves the offset 0.002 per
 * frame toward a limit before snapping it back to its start, so the scroll loops. Hiding resets
 * the offset and stops the scroll.
 */
using UnityEngine;

public class ArrowHead : MonoBehaviour {

	private enum ArrowState
	{
		Up,
		Down,
		Hide
	}

	private Material arrowMaterial;
	private ArrowState arrowState = ArrowState.Hide;

	void Awake()
	{
		// sharedMaterial is the material asset itself, so offset changes show on every renderer
		// that uses this material.
		arrowMaterial = GetComponentInChildren<Renderer>().sharedMaterial;
	}

	void Start () {

		arrowMaterial.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.6f));
	
	}

	public void setArrowHintUp()
	{
		arrowMaterial.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.6f));
		arrowState = ArrowState.Up;
	}


	public void setArrowHintDown()
	{
		arrowMaterial.SetTextureOffset("_MainTex", new Vector2(0.0f, -0.6f));
		arrowState = ArrowState.Down;
	}

	public void HideArrowHint()
	{
		arrowMaterial.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.6f));
		arrowState = ArrowState.Hide;
	}

	void Update () 
	{
		if(arrowState == ArrowState.Up)
		{
			float temp = arrowMaterial.GetTextureOffset("_MainTex").y;
			// Going up, the offset loops from 0.6 down past 0.188, which is (0.6 - 0.188) / 0.002
			// = 206 frames per cycle.
			if(temp > 0.188f)
			{
				temp -= 0.002f;
				arrowMaterial.SetTextureOffset("_MainTex",new Vector2(0.0f,temp));
			}
			else
			{
				arrowMaterial.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.6f));
			}
		}

		if(arrowState == ArrowState.Down)
		{
			float temp = arrowMaterial.GetTextureOffset("_MainTex").y;
			if(temp < -0.15f)
			{
				temp += 0.002f;
				arrowMaterial.SetTextureOffset("_MainTex",new Vector2(0.0f,temp));
			}
			else
			{
				arrowMaterial.SetTextureOffset("_MainTex", new Vector2(0.0f, -0.6f));
			}
		}
	
	}
}
