/*
 * A repeating timer that raises OnCounterTrigger every timeDuration seconds from ActiveCounter
 * until DesactiveCounter.
 */
using UnityEngine;

public class Counter : MonoBehaviour {
	public delegate void CounterHandler(Counter counter);

	public event CounterHandler OnCounterTrigger;

	public float timeDuration;

	void Start () {
	
	}
	
	void Update () {
	
	}

	/// <summary>
	/// The new duration applies only from the next time the timer is scheduled.
	/// </summary>
	public void SetTimeDuration(float time){
		timeDuration = time;
	}

	public void ActiveCounter(){
		CancelInvoke("Trigger");
		Invoke("Trigger", timeDuration);
	}

	public void RestartCounter(){
		ActiveCounter();
	}

	public void DesactiveCounter(){
		CancelInvoke("Trigger");
	}

	/// <summary>
	/// The timer schedules itself again before notifying, which keeps it repeating.
	/// </summary>
	private void Trigger(){
		ActiveCounter();
		
		if(OnCounterTrigger != null){
			OnCounterTrigger(this);
		}
	}


}
