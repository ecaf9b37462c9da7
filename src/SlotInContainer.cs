using UnityEngine;

public class SlotInContainer : MonoBehaviour {

	/// <summary>
	/// Whether a container slot currently holds an ingredient.
	/// </summary>
	public enum SlotInContainerState {
		Empty,
		Full
	}
	
	SlotInContainerState slotInContainerState;
	
	// Use this for initialization
	void Start () {
		// Every slot starts empty when the scene begins.
		slotInContainerState = SlotInContainerState.Empty;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public SlotInContainerState GetSlotInContainerState() {
		return slotInContainerState;
	}

	public void SetSlotInContainerState(SlotInContainerState state) {
		slotInContainerState = state;
	}
}
