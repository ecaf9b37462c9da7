/*
 * Moves object and accessory condiments that reach the dish out of the condiment camera's view and
 * into the main scene, at the spot where they appeared on screen.
 */
using UnityEngine;

public class FallDownCondiment : MonoBehaviour {

	// Use this for initialization
	void Start () {
		ICondiment[] condiments = Condiments.condiments.GetCondiments();
		foreach(ICondiment condiment in condiments){
			condiment.OnCondimentInDish += OnCondimentInDish;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
	private void OnCondimentInDish(ICondiment condiment){
		
		if(condiment is ObjectCondiment || condiment is AccessoryCondiment){
			PutCondimentInDish(condiment);
		}
		
	}
	//得到调料瓶看起来的位置，是相对于另外一个相机来做判断
	private void PutCondimentInDish(ICondiment condiment){
		
		Camera condimentCamera = Condiments.condiments.GetComponentInChildren<Camera>();
		
		Vector3 touchingPosition = condimentCamera.WorldToScreenPoint(condiment.transform.position);
		
		Camera mainCamera = Camera.main;
		// The screen point keeps its x and y from the condiment camera but takes this object's
		// depth from the main camera, so ScreenToWorldPoint lands on this object's plane.
		touchingPosition.z = mainCamera.WorldToScreenPoint(this.transform.position).z;
		
		Vector3 touchingWordPosition = mainCamera.ScreenToWorldPoint(touchingPosition);
		
		condiment.transform.parent = null;
		condiment.transform.position = touchingWordPosition;
		
	}
}
