using UnityEngine;

/// <summary>
/// Lever beside the fridge shelf. Pulling it down (a drag of pullDistance pixels) rolls the shelf to
/// its next page. Once dragging is enabled, a hint animation shows the lever every hintInterval
/// seconds until the player pulls it or StopPlayingHint is called.
/// </summary>
public class DragLever : MonoBehaviour {

	public PagedSwipeContainer pagedSwipeContainer;
	public float pullDistance = 40f;
	public float hintInterval = 4f;
	private bool dragging = false;
	private Vector3 dragStart;

	void Start () {
		GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
	}

	void Update () {
		if(!dragging) {
			return;
		}
		if(!Input.GetMouseButton(0)) {
			dragging = false;
			return;
		}
		if(dragStart.y - Input.mousePosition.y > pullDistance) {
			dragging = false;
			PullLever();
		}
	}

	public void EnableDragging() {
		collider.enabled = true;
		InvokeRepeating("PlayHint", hintInterval, hintInterval);
	}

	public void StopPlayingHint() {
		CancelInvoke("PlayHint");
	}

	private void PlayHint() {
		if(!dragging) {
			animation.Play("LeverHint");
		}
	}

	private void OnTouch(UnityInputDetectorTouch touch) {
		dragging = true;
		dragStart = Input.mousePosition;
	}

	private void PullLever() {
		StopPlayingHint();
		animation.Play("LeverPull");
		AudioSource sound = GetComponentInChildren<AudioSource>();
		if(sound != null) {
			sound.Play();
		}
		pagedSwipeContainer.RollToPage(pagedSwipeContainer.GetCurrentPage() + 1, false);
	}
}
