/*
 * Fades a tk2d sprite out: Fade tweens a value from 1 to 0 over duration seconds with the
 * serialized ease type, and UpdateValue writes each step into the sprite's alpha.
 */
using UnityEngine;
using System.Collections;

public class FadeOut : MonoBehaviour {

	public float duration;
	[SerializeField]
	private LeanTweenType type;

	[SerializeField]
	private tk2dSprite sprite;

	public void Fade(){
		LeanTweenParams leanParams = new LeanTweenParams ()
		{
			easeType = this.type
		};
		Hashtable ht = leanParams.ToHash();
		LeanTween.value(gameObject, UpdateValue, 1f, 0f, duration, ht);
	}

	public void UpdateValue(float val){
		// Color is a struct, so it is copied, its alpha changed, and assigned back.
		Color col = sprite.color;
		col.a = val;
		sprite.color = col;
	}
}
