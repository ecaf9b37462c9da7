/*
 * Fades a set of FadeOut objects after startTime seconds, first giving each one the same duration.
 * With timeDelta at zero they all fade at once. Otherwise a coroutine starts them one by one,
 * timeDelta seconds apart.
 */
using UnityEngine;
using System.Collections;

public class FadeOutBackground : MonoBehaviour
{
    [SerializeField]
	private FadeOut[] obj;
	[SerializeField]
	private float startTime;
	[SerializeField]
	private float timeDelta;
	[SerializeField]
	private float duration;
	
	public void StartAnimate()
	{
		Initialize();
		// StartFading is invoked by name, so renaming it silently stops the fade.
		Invoke("StartFading", startTime);
	}
	
	private void Initialize()
	{
		foreach (FadeOut f in obj)
		{
			f.duration = duration;
		}
	}
	
	private void StartFading()
	{
		if (timeDelta == 0f)
		{
			FadeAll();
		}
		else
		{
			StartCoroutine(Fading());
		}
	}
	
	private void FadeAll()
	{
		foreach (FadeOut f in obj)
		{
			f.Fade();
		}
	}
	
	private IEnumerator Fading()
	{
		for (int i = 0; i < obj.Length; i++)
		{
			int idx = i;
			obj[idx].Fade();
			yield return new WaitForSeconds(timeDelta);
		}
	}
}
