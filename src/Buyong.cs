/*
 * Swaps a wrapped-cube sprite for a paper sprite once the child BuyongCube starts being dragged,
 * and plays an unwrapping sound only on the first drag.
 */
using UnityEngine;

public class Buyong : MonoBehaviour {

	tk2dSprite paper;
	tk2dSprite wrappedCube;
	bool cubeUnwrapped;

	AudioSource[] audioSources;
	
	// Use this for initialization
	void Start () {
		GetComponentInChildren<BuyongCube>().OnCubeDragStart += OnCubeDragStart;
		paper = transform.Find("paper").GetComponent<tk2dSprite>();
		paper.renderer.enabled = false;
		wrappedCube = transform.Find("wrappedcube").GetComponent<tk2dSprite>();
		wrappedCube.renderer.enabled = true;
		audioSources = GetComponentsInChildren<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnCubeDragStart() {
		paper.renderer.enabled = true;
		wrappedCube.renderer.enabled = false;
		// cubeUnwrapped stays true after the first drag, so later drags still swap the sprites but
		// stay silent.
		if (!cubeUnwrapped) {
			PlaySound("unwrappedsound");
		}
		cubeUnwrapped = true;
	}

	public void PlaySound(string name) {
		foreach (AudioSource source in audioSources) {
			if (source.name==name) {
				source.Play();
			}
		}
	}
}
