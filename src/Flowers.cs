/*
 * A tap plays every pollen particle system; the handler is added in Awake and removed in
 * OnDestroy.
 */
using UnityEngine;

public class Flowers : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem[] pollenFloating;
	
	void Awake() 
	{
		UnityInputDetectorBehaviour unityInputDetectorBehaviour = GetComponent<UnityInputDetectorBehaviour>();
		unityInputDetectorBehaviour.OnTouch += OnTouch;
	}
	
	private void OnTouch(UnityInputDetectorTouch touch)
	{
		for (int i=0; i<pollenFloating.Length; i++) 
		{
			pollenFloating[i].Play();
		}
	}
	
	private void OnDestroy()
	{
		UnityInputDetectorBehaviour unityInputDetectorBehaviour = GetComponent<UnityInputDetectorBehaviour>();
		unityInputDetectorBehaviour.OnTouch -= OnTouch;
	}
	
}
