/*
 * Turns swipes into cuts while cutting is enabled. Each touch, and the mouse under key -1 when no
 * touch is down, keeps its last reported position. Once a touch has moved more than minMovement
 * pixels, the swipe goes to the current ingredient's sliceable parts. Parts are tried from the
 * lowest cuttingDepth upward, stopping once the summed CuttingTimes reaches 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class CuttingHandler : MonoBehaviour {

	public float minMovement = 15.0f;
	private float accMovement = 0.0f;
	private bool startCutting = false;
	private bool detect = false;
	private CuttingBoardUtensil cuttingBoardScene;
	private int slashCountdown = 3;
	private Dictionary<int, int> slashTimerByTouch = new Dictionary<int, int>();
	/// <summary>
	/// Last processed screen position for each fingerId, with -1 used for the mouse.
	/// </summary>
	private Dictionary<int, Vector3> priorPositionByTouch = new Dictionary<int, Vector3>();
	
	public void SetStartCutting(bool start) {
		startCutting = start;
	}
	// Use this for initialization
	void Start () {
		cuttingBoardScene = CookingSceneObjectHelper.GetInstance().GetCuttingBoardScene();
	}
	
	// Update is called once per frame
	void Update () {
		if(!startCutting)
			return;

		if(Input.touchCount>0) {
			foreach(Touch touch in Input.touches) {
				bool justStarted = (touch.phase == TouchPhase.Began);
				bool justStartedOrMoved = (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Began);
				bool justEnded = (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled);
				// A touch not seen before is treated as newly started. Its position is seeded
				// here, so its first delta is zero.
				if(justStarted || !priorPositionByTouch.ContainsKey(touch.fingerId)) {
					detect = true;
					priorPositionByTouch[touch.fingerId] = touch.position;
				}
				
				Vector3 deltaPos = (Vector3)touch.position - priorPositionByTouch[touch.fingerId];

				if(detect && justStartedOrMoved) {
					// With minMovement 15, a drag of (10, 12), about 15.6 long, counts. The stored
					// position then moves here, so the next delta is measured from this point.
					if(deltaPos.magnitude > minMovement) {
						priorPositionByTouch[touch.fingerId] = touch.position;
						ProcessTouch(touch.position,deltaPos,Time.deltaTime,justStarted);
					}
				}
				
				if(justEnded) {
					// detect is shared by all touches, so one finger ending stops detection for
					// the others until a new touch begins.
					detect =false;
				}
			}
		}

		if(Input.touchCount == 0) {
			if (Input.GetButtonDown("Fire1")) {
				detect = true;

				if(!priorPositionByTouch.ContainsKey(-1)) {
					priorPositionByTouch.Add(-1, Input.mousePosition);
				}
				else {
					priorPositionByTouch[-1] = Input.mousePosition;
				}
			}
			
			if(detect && Input.GetButton("Fire1")) {

				Vector3 deltamove = Input.mousePosition - priorPositionByTouch[-1];

				if (deltamove.magnitude > minMovement) {
					priorPositionByTouch[-1] = Input.mousePosition;
					// On the press frame the stored position was just reset, so the delta is zero
					// and no cut is sent; cuts come from later frames of the drag.
					ProcessTouch(Input.mousePosition,deltamove,Time.deltaTime,Input.GetButtonDown("Fire1"));
				}
			}
			
			if (Input.GetButtonUp("Fire1")) {					
				detect = false;
			}
		}

	}

	private bool ProcessTouch(Vector3 position, Vector3 deltaPos,
	                          float deltaTime, bool justStarted) {
		bool success = false;

		int cutNum = 0;
		SliceableBehavior[] sliceable = cuttingBoardScene.CurrentIngredient.gameObject.GetComponentsInChildren<SliceableBehavior>();
		ReorderArray(sliceable);
		foreach(SliceableBehavior child in sliceable) {
			success |= child.processTouch(position,deltaPos,deltaTime,justStarted);
			cutNum += child.CuttingTimes;
			if(cutNum >= 1) { // only allowed to cut one time per click
				break;
			}
		}
		return success;
	}

	/// <summary>
	/// Selection sort into ascending cuttingDepth: each pass finds the largest value in the
	/// unsorted front part and swaps it into the last unsorted slot. For example, depths 3,1,2
	/// become 2,1,3 and then 1,2,3.
	/// </summary>
	private void ReorderArray(SliceableBehavior[] array) {
		for(int i=0; i<array.Length; i++) {
			int maxY = 0;
			for(int j=0; j<array.Length-i-1; j++) {
				if(array[j+1].cuttingDepth > array[maxY].cuttingDepth) {
					maxY = j+1;
				}
			}
			SliceableBehavior swap = array[maxY];
			array[maxY] = array[array.Length-1-i];
			array[array.Length-1-i] = swap;
		}
	}

}
