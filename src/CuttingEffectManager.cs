/*
 * Builds a fixed pool of cut effects in Awake and hands them out round-robin, restarting an effect
 * that is still playing when its turn comes.
 */
using UnityEngine;
using System.Collections.Generic;

public class CuttingEffectManager : MonoBehaviour {
	public GameObject cuttingEffectPrefab;
	public int sizeOfPool;
	public Transform boardPosition;
	private List<CuttingEffectController> cuttingEffectPool;
	int freeIndex;
	void Awake() {
		cuttingEffectPool = new List<CuttingEffectController>();
		for(int i=0; i<sizeOfPool; i++) {
			GameObject cuttingEffectInstance = 
				Instantiate(cuttingEffectPrefab) as GameObject;
			cuttingEffectInstance.transform.parent = transform;
			cuttingEffectPool.Add(cuttingEffectInstance.GetComponent<CuttingEffectController>());
		}
	}

	public void PlayOneEffect(Vector3 targetPos, Vector3 slideDirection, Color ingredientColor) {
		// With sizeOfPool at zero or below, the pool is empty and nothing plays.
		if(cuttingEffectPool.Count <= 0)
			return;
		if(cuttingEffectPool[freeIndex].IsPlaying()) {
			cuttingEffectPool[freeIndex].Stop();
		}

		// Every effect is placed at the board's height, whatever the y value of the hit point.
		targetPos.y = boardPosition.position.y;
		cuttingEffectPool[freeIndex].Play(targetPos, slideDirection, ingredientColor);
		freeIndex++;
		if(freeIndex>=cuttingEffectPool.Count)
			freeIndex = 0;
	}

}
