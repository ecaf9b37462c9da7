/*
 * Fires the firecrackers one after another, from the last array entry to the first,
 * delayBetweenFiring seconds apart, with the sound starting first. The static OnStartFiring and
 * OnEndFiring events bracket the sequence, and Gate listens for the end to start moving the
 * camera.
 */
using UnityEngine;
using System.Collections;

public class FirecrackersController : MonoBehaviour
{
	public delegate void FirecrackerFiring();
	public static event FirecrackerFiring OnStartFiring;
	public static event FirecrackerFiring OnEndFiring;
    [SerializeField]
	private Firecracker[] firecrackers;
	[SerializeField]
	private AudioSource audio;
	[SerializeField]
	private float delayBetweenFiring = 0.15f;
	
	public void BlowItUp()
	{
		if (OnStartFiring != null)
		{
			OnStartFiring();
		}
		StartCoroutine(Fire());
	}
	
	private IEnumerator Fire()
	{
		audio.Play();
		for (int i = firecrackers.Length - 1; i >= 0; i--)
		{
			firecrackers[i].Fire();
			yield return new WaitForSeconds(delayBetweenFiring);
		}
		// Raised one full delay after the last firecracker fires, not immediately after it.
		if (OnEndFiring != null)
		{
			OnEndFiring();
		}
		
		yield return null;
	}
}
