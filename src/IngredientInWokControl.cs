using UnityEngine;

/// <summary>
/// Raises an ingredient's cooked level toward 1 while the wok is on, pausing when it is off.
/// </summary>
public class IngredientInWokControl : MonoBehaviour {
	
	private float duration;
	private bool changeStripesAlpha;
	private float startStripeAlhpa;
	private float startTime;
	private float spentTime;

	// Use this for initialization
	void Start () {
		startStripeAlhpa = GetComponent<IngredientBase>().GetCookedLevel();
	}
	
	// Update is called once per frame
	void Update () {
		// Remaining time is duration minus time already spent, so resuming continues at the same
		// rate rather than restarting; the first frame past it sets 1, then nothing changes.
		if(changeStripesAlpha && Time.time - Time.deltaTime - startTime < duration - spentTime){
			float alpha = startStripeAlhpa + (1.0f - startStripeAlhpa)*Mathf.Min(1f, (Time.time - startTime)/(duration - spentTime));
			(GetComponent<IngredientBase>()).SetCookedLevel(alpha);
		}
	}
	public void RecordStripeAlpha(){
		startStripeAlhpa = (GetComponent<IngredientBase>()).GetCookedLevel();
	}
	
	public void ChangeStripesAlpha(float time){
		duration = time;
		startTime = Time.time;
		changeStripesAlpha = true;
	}
	public void StopChangeStripesAlpha(){
		changeStripesAlpha = false;
		spentTime = spentTime + Time.time - startTime;
	}
}
