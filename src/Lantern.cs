/*
 * Runs a tappable lantern whose shader _Blend value fades to 1 to light it and to 0 to darken it.
 * A tap darkens it and plays a sound at this lantern's pitch and the clicked animation. It also
 * lets LanternManager relight the others, and relights this one after 5 s. The idle animation runs
 * forward or backward at random and starts after a random delay of up to 1 s, so lanterns sway out
 * of step.
 */
using UnityEngine;

public class Lantern : MonoBehaviour {
	public float pitch;	
	
	public Renderer lantern;
	
	private Animation modelAnimation;
	private AudioSource sound;
	private bool lightUp = false;
	private LanternManager lanternManager;
	
	private string idleName = "idle";
	private string clickedName = "clicked";
	
	// Use this for initialization
	void Start () 
	{
		modelAnimation = GetComponentInChildren<Animation>();
		// Random.Range with ints excludes the upper bound, so this is 0 or 1, an even split.
		if(Random.Range(0,2) > 0)
		{
			modelAnimation[idleName].speed = 0.2f;
		}
		else 
		{
			modelAnimation[idleName].speed = -0.2f;
		}
		sound = GetComponentInChildren<AudioSource>();
		lanternManager = GetComponentInParent<LanternManager>();
		UnityInputDetectorBehaviour unityInputDetectorBehaviour = GetComponent<UnityInputDetectorBehaviour>();
		unityInputDetectorBehaviour.OnTouch += OnTouch;
		
		LightOn();
		
		float timeToPlayIdle = Random.Range(0f, 1f);
		Invoke("PlayIdle", timeToPlayIdle);
	}
	
	private void OnDestroy()
	{
		UnityInputDetectorBehaviour unityInputDetectorBehaviour = GetComponent<UnityInputDetectorBehaviour>();
		unityInputDetectorBehaviour.OnTouch -= OnTouch;
	}
	
	private void OnTouch(UnityInputDetectorTouch touch)
	{
		LightOff();
		sound.pitch = pitch;
		sound.Play();
		lanternManager.OnLanternTouched(this);
		PlayClicked();
	}
	
	public void LightOn()
	{
		lightUp = true;
		// Stopping first keeps an earlier fade from fighting the new one.
		iTween.Stop(gameObject);
		object[] param = new object[10];
		param[0] = "from"; param[1] = lantern.material.GetFloat("_Blend");
		param[2] = "to"; param[3] = 1f;
		param[4] = "speed"; param[5] = 1f;
		param[6] = "onupdate"; param[7] = "ChangeValue";
		param[8] = "easetype"; param[9] = iTween.EaseType.linear;
		iTween.ValueTo(gameObject, iTween.Hash(param));
	}
	
	private void ChangeValue(float blend)
	{
		// The clamp keeps the shader value within 0 to 1.
		blend = Mathf.Clamp01(blend);
		lantern.material.SetFloat("_Blend", blend);
	}
	
	public void LightOff()
	{
		lightUp = false;
		iTween.Stop(gameObject);
		object[] param = new object[10];
		param[0] = "from"; param[1] = lantern.material.GetFloat("_Blend");
		param[2] = "to"; param[3] = 0f;
		param[4] = "speed"; param[5] = 1f;
		param[6] = "onupdate"; param[7] = "ChangeValue";
		param[8] = "easetype"; param[9] = iTween.EaseType.linear;
		iTween.ValueTo(gameObject, iTween.Hash(param));
	}
	
	void PlayIdle()
	{
		modelAnimation.CrossFade(idleName);
	}
	
	void PlayClicked()
	{
		modelAnimation.Play(clickedName);
		float time = modelAnimation[clickedName].clip.length;
		// Idle resumes when the clip ends, while the 5 s relight runs on its own timer.
		Invoke("PlayIdle", time);
		Invoke("LightOn", 5f);
	}
}
