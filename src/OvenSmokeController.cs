/*
 * Starts the smoke particles and ramps their emission up over fadingTime seconds. Rolling smoke
 * joins only in the second half and rises quadratically.
 */
using UnityEngine;

public class OvenSmokeController : MonoBehaviour 
{
	public ParticleSystem smoke;
	public ParticleSystem rollingSmoke;
	public float fadingTime = 4;

	public float smokeMaxEmissionRate = 4;
	public float rollingSmokeMaxEmissionRate = 20;

	float accTime;

	public void Play()
	{
		accTime = -fadingTime;
		smoke.Play();
		rollingSmoke.Play();
	}

	public void Stop()
	{
		if (smoke.isPlaying)
		{
			smoke.Stop();
			smoke.emissionRate = 0;
		}
		if (rollingSmoke.isPlaying)
		{
			rollingSmoke.Stop();
			rollingSmoke.emissionRate = 0;
		}
	}

	void Update()
	{
		if (accTime < 0)
		{
			accTime += Time.deltaTime;
			if (accTime >= 0)
			{
				// The ramp ends here; both rates keep their last-frame values.
				accTime = 0;	
			}
			else
			{
				// Example: fadingTime 4 and accTime -1 give per 0.75, so smoke is 3. The remapped
				// per of 0.5 gives rolling smoke 0.25 times 20, which is 5.
				float per = (fadingTime + accTime) / fadingTime;
				smoke.emissionRate = per * smokeMaxEmissionRate;
				per = (per - 0.5f) / 0.5f;
				if (per > 0)
					rollingSmoke.emissionRate = per * per * rollingSmokeMaxEmissionRate;
			}
		}
	}
}
