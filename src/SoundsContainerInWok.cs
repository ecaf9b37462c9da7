/*
 * Plays or stops child audio sources by GameObject name. Play skips a source that is already
 * playing so it does not restart, and every source with a matching name is affected.
 */
using UnityEngine;

public class SoundsContainerInWok : MonoBehaviour {
	private AudioSource[] audios;
	
	// Use this for initialization
	void Start () {
		audios = GetComponentsInChildren<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void PlayAudio(string name){
		foreach (AudioSource audio in audios) {
			if(audio.name == name && ! audio.isPlaying){
				audio.Play();
			}
		}
	}
	
	public void StopAudio(string name){
		foreach (AudioSource audio in audios) {
			if(audio.name == name && audio.isPlaying){
				audio.Stop();
			}
		}
	}
	
}
