/*
 * Plays or stops audio sources on this object and its children by matching their GameObject name;
 * every source with that name is affected, and none if nothing matches.
 */
using UnityEngine;


public class FryingPanSoundControler : MonoBehaviour
{
	private AudioSource[] audios;

	// Use this for initialization
	void Start ()
	{
		audios = GetComponentsInChildren<AudioSource> ();
	}

	// Update is called once per frame
	void Update ()
	{

	}

	public void PlaySoundByName (string name)
	{
		foreach(AudioSource audioSource in audios){
			if(audioSource.name == name){
				audioSource.Play();
			}
		}
	}
	
	public void StopSoundByName (string name)
	{
		foreach(AudioSource audioSource in audios){
			if(audioSource.name == name){
				audioSource.Stop();
			}
		}
	}
}
