using UnityEngine;

/// <summary>
/// Tracks whether its spawned ingredient has left the slot.
/// </summary>
public class NewSlotInFridge : MonoBehaviour {

	public int ID;
	bool isEmpty;

	public GameObject ingredient;
	public GameObject vegetarianBackUp;

	public Quaternion originalRotation;
	public Vector3 rotationInSlot;

	// Use this for initialization
	void Start () {
		// Every slot starts empty until the controller fills it.
		isEmpty = true;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SetIfSlotInFridgeIsEmpty(bool flag) {
		isEmpty = flag;
	}

	public bool IfSlotInFridgeEmpty() {
		return isEmpty;
	}

}
