using UnityEngine;

/// <summary>
/// One spot on the pot surface where GrowingBubbleManager grows a bubble. The spot is busy from the
/// bubble's birth until it bursts (PotBubble.OnBubbleDissappear).
/// </summary>
public class BubblePosition : MonoBehaviour {

	public bool isFree = true;
	private PotBubble potBubblePrefab;

	public void SetPotBubblePrefab(PotBubble prefab) {
		potBubblePrefab = prefab;
	}

	public void GenerateBubbleWithSpeed(float speed) {
		isFree = false;
		GameObject bubbleObject = Instantiate(potBubblePrefab.gameObject, transform.position, transform.rotation) as GameObject;
		bubbleObject.transform.parent = transform;
		PotBubble bubble = bubbleObject.GetComponent<PotBubble>();
		bubble.OnBubbleDissappear += OnBubbleDissappear;
		bubble.PlayBubbleAnimationAtSpeed(speed);
	}

	private void OnBubbleDissappear(PotBubble bubble) {
		bubble.OnBubbleDissappear -= OnBubbleDissappear;
		Destroy(bubble.gameObject);
		isFree = true;
	}
}
