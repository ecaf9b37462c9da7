/*
 * After startTime seconds, moves each layer to the left by an amount that shrinks with its array
 * index, giving a parallax effect.
 */
using UnityEngine;

public class ParalaxMovebackground : MonoBehaviour
{
    [SerializeField]
	private GameObject[] layers;
	[SerializeField]
	private float range;
	[SerializeField]
	private float time;
	[SerializeField]
	private float startTime;
	[SerializeField]
	private LeanTweenType type;
	private int num;
	private float[] speed;
   
	private void Awake()
	{
		num = layers.Length;
		
		speed = new float[num];
		for (int i = 0; i < num; i++)
		{
			// Example: range 6 gives offsets -6, -3 and -2 for three layers, so the array order
			// sets each layer's depth.
			speed[i] = -range / (i + 1);
		}
	}
	
    public void StartAnimate()
	{
		Invoke("MoveLayers", startTime);
	}
	
	private void MoveLayers()
	{
	
		for (int i = 0; i < num; i++)
		{
			LeanTweenParams leanTweenParams = new LeanTweenParams { easeType = type };
			// The target is relative to where the layer stands when MoveLayers runs.
			Vector3 target = layers[i].transform.position;
			target.x += speed[i];
			LeanTween.move(layers[i], target, time, leanTweenParams.ToHash());
		}
	}
}
