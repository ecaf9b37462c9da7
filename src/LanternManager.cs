/*
 * When one lantern is tapped, every other lantern drops its pending relight and lights at once, so
 * only the tapped one goes dark.
 */
using UnityEngine;

public class LanternManager : MonoBehaviour {
	
	[SerializeField] // lanterns
	private Lantern[] lanterns;
	
	public void OnLanternTouched(Lantern switchedOffLantern)
	{
		foreach(Lantern lantern in lanterns)
		{
			if(lantern != switchedOffLantern)
			{
				lantern.CancelInvoke("LightOn");
				lantern.LightOn();
			}
		}
	}
}
