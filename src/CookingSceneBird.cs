/*
 * Flies a bird along one of two named iTween paths with a matching sound, picked at random with
 * even odds. isFlying blocks any new flight until iTween's oncomplete callback calls OnFlyFinished
 * on this object.
 */
using UnityEngine;

public class CookingSceneBird : MonoBehaviour 
{
	public float speed = 20f;
	private Animation mAnimation;
	private bool isFlying;
	private AudioSource[] audioSources;
	
	void Start () 
    {
		mAnimation = GetComponentInChildren<Animation>();
		isFlying = false;
		audioSources = GetComponentsInChildren<AudioSource>();	
	}
	
	void Update () 
    {
	}

	public void FlyIn()
	{
		// No second flight, nor its sound, while the bird flies.
		if (isFlying) 
        {
			return;
		}
		// A value below 0.5 picks the circular path with birdflysound2; otherwise the straight
		// path plays with birdflysound1.
		float value = UnityEngine.Random.Range(0f, 1f);
		if (value < 0.5f) 
        {
			FlyInCircle();
			PlaySound("birdflysound2");
		}
		else 
        {
			FlyInStraight();
			PlaySound("birdflysound1");
		}
	}
	
	public void FlyInCircle() 
    {
		FlyIn("BirdPath");
	}
	
	public void FlyInStraight() 
    {
		FlyIn("BirdStraightPath");
	}

	private void FlyIn(string pathName)
	{
		if (isFlying) 
        {
			return;
		}
		isFlying = true;
		Transform[] birdPath = BetterItweenPath.GetPath(pathName);				
		// The bird is put on the path's first point before the tween starts.
		transform.position = birdPath[0].position;

		// Key/value pairs for iTween.Hash, seven pairs in fourteen slots. oncomplete names
		// OnFlyFinished, so renaming that method would leave isFlying true.
		object[] parameters = new object[14] 
        {
            "easetype", iTween.EaseType.linear,
            "path",birdPath,
            "speed", speed,
            "orienttopath", true,
            "lookahead", 0.1f,
            "oncomplete", "OnFlyFinished",
            "oncompletetarget", gameObject
        };
		
		iTween.MoveTo(gameObject, iTween.Hash(parameters));
		PlayFlyAnimation();
	}

	private void OnFlyFinished() 
    {
		isFlying = false;
	}
	
	private void PlayFlyAnimation() 
    {
		mAnimation.Play("fly");
	}

	/// <summary>
	/// Plays every child audio source with the given name. If no name matches, nothing plays.
	/// </summary>
	public void PlaySound(string name) {
		foreach (AudioSource audioSource in audioSources) {
			if (audioSource.name == name) {
				audioSource.Play();
			}
		}
	}
}
