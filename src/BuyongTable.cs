/*
 * Slides a table from its starting world position to inPosition and back, playing a sound each
 * way. Once it has left, it deactivates itself and tells the SoupScene.
 */
using UnityEngine;

public class BuyongTable : MonoBehaviour {

	public Transform inPosition;
	Vector3 outPosition;
	AudioSource[] audioSources;

	// Use this for initialization
	void Start () {
		outPosition = transform.position;
		audioSources = GetComponentsInChildren<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void TableComeToScreen() {
		// The move starts after 0.5 s and the sound after 1 s, both counted from this call.
		Invoke("AvoidTheAnimationDelay",0.5f);
		Invoke("PlayTableInSound",1.0f);
	}

	void AvoidTheAnimationDelay() {
		iTween.MoveTo(gameObject,iTween.Hash("easetype",iTween.EaseType.easeInOutBack,
		                                     "position", inPosition.position, "time", 1f));
	}

	void PlayTableInSound() {
		PlaySound("tableinoutsound");
	}

	public void TableLeaveScreen() {
		PlaySound("tableinoutsound");
		// OnTableDissapear runs through iTween's completion callback, so the SoupScene is told
		// only after the 1 s move back has finished.
		iTween.MoveTo(gameObject,iTween.Hash("easetype",iTween.EaseType.easeInOutBack,"position",outPosition,"time",1f,
		                                     "oncompletetarget",gameObject,"oncomplete","OnTableDissapear"));
	}

	void OnTableDissapear() {
		gameObject.SetActive(false);
		SoupScene soupScene = SceneStepManager.GetSceneByType(SceneType.SoupScene) as SoupScene;
		soupScene.OnTableDissapeared();
	}

	public void PlaySound(string name) {
		foreach (AudioSource source in audioSources) {
			if (source!=null && source.name==name) {
				source.Play();
			}
		}
	}
}
