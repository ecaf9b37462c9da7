/*
 * Sets the child renderer's main texture to foodTexture entry 4 for Soup or 5 for Wok; other
 * categories leave it unchanged.
 */
using UnityEngine;

public class PictureInFridge : MonoBehaviour {

	public Texture2D[] foodTexture;

	public void ChangeToOrderPicture (CategoryType type) {
		switch (type) {
		case CategoryType.Soup:
			{
				GetComponentInChildren<Renderer>().material.SetTexture("_MainTex",foodTexture[4]);
			}
			break;
		case CategoryType.Wok:
			{
				GetComponentInChildren<Renderer>().material.SetTexture("_MainTex",foodTexture[5]);
			}
			break;
		}
	}
}
