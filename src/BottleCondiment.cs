/*
 * Turns a dragged bottle into a pour. While the bottle is dragged, Update checks the inherited
 * over-the-dish flag each frame and starts or stops pouring when it changes. Starting tilts the
 * pour point to reverseAngle with an iTween. When the tilt ends it dispatches the in-dish event
 * and starts a Counter whose triggers dispatch it again, while subclasses add their own effects.
 * Stopping clears the flag and halts the tilt, the effect, the counter and the sound. Every drop
 * sends the bottle back to its start.
 */
using UnityEngine;

[RequireComponent(typeof(Counter))]
public class BottleCondiment : ICondiment 
{

	public float incrementPouredSpeed = 1.0f; 
	public Vector3 reverseAngle;
	public Transform pourPosition;
	
	private bool liquidBeingPoured = false;
	private Counter pouringCounter;
	private tk2dSprite bottleSprite;
	private bool beingDragged = false;
	
	protected override void Start () 
	{
		base.Start();	
		bottleSprite = transform.GetComponentInChildren<tk2dSprite>();
		pouringCounter = GetComponent<Counter>();
		pouringCounter.OnCounterTrigger += OnCounterTrigger;
		
		drag.OnDrag += OnDrag;
		drag.OnDragStart += OnDragStart;
		drag.OnDragEnd += OnDragEnd;
	}

	/// <summary>
	/// The liquidBeingPoured flag makes both branches one-shot: PourLiquid tilts only once per
	/// pour, and StopPourLiquid runs only while a pour is active.
	/// </summary>
	void Update ()
	{
		if (beingDragged == true)
		{
			if (isOnFinalSceneCollider == true)
				PourLiquid();
			else if (liquidBeingPoured == true) 
				StopPourLiquid();
		}
	}
	
	/// <summary>
	/// Tests the pour point rather than the bottle's pivot. It casts a ray from the condiment
	/// camera through the pour point's screen position, up to 100 units and on the
	/// FinalSceneCollider layer only. It returns true if any hit is one of the colliders in
	/// onFinalSceneColliders.
	/// </summary>
	protected override bool IsOnFinalSceneCollider ()
	{		
		Vector3 screenPointCondiment = condimentCamera.WorldToScreenPoint(pourPosition.position);
				
		Ray ray = condimentCamera.ScreenPointToRay(screenPointCondiment);
	    RaycastHit[] hits;
		hits = Physics.RaycastAll(ray, 100f, (1 << LayerMask.NameToLayer("FinalSceneCollider")));
		foreach (RaycastHit hit in hits)
		{
			foreach(Collider collider in onFinalSceneColliders)
			{
				if (hit.transform.collider == collider)				
					return true;
			}
		}
		return false;
	}
	
	
	#region Events
	
	protected override void OnDragStart(Drag3d drag3d)
	{
		base.OnDragStart(drag);
		beingDragged = true;
	}
	
	protected override void OnDragEnd(Drag3d drag3d)
	{
		base.OnDragEnd(drag);
		
		// Stopping before the return deactivates the counter, so no more in-dish events are
		// dispatched while the bottle travels back.
		if (liquidBeingPoured == true)
		{
			StopPourLiquid();
		}

		GoBackInitialPosition();
			
		beingDragged = false;

	}

    #endregion
	
	/// <summary>
	/// Rights the bottle only when no pour is active, and cancels the forward tilt tween first so
	/// the two rotations don't run together; iTween calls OnBottleReversedBack by name when it
	/// ends.
	/// </summary>
	protected void ReverseBottleBack() 
	{
		if (liquidBeingPoured == false)
		{
			iTween.StopByName(pourPosition.gameObject, "condimentBottleReverse");
			iTweenParams parameters = new iTweenParams();
			parameters.name = "condimentBottleReverseBack";
			parameters.isLocal = true;
			parameters.rotation = new Vector3(0f, 0f, 0f);
			parameters.time = 0.1f;
			parameters.onCompleteTarget = gameObject;
			parameters.onComplete = "OnBottleReversedBack";
			iTween.RotateTo(pourPosition.gameObject, parameters.ToHash());
		}
	}
	
	#region Liquid pour
	
	private void PourLiquid ()
	{
		if (liquidBeingPoured == false)
		{
			liquidBeingPoured = true;
			ReverseBottle();
		}		
	}

	protected void ReverseBottle()
	{
		// Cancelling the return tween first lets a quick re-entry over the dish tilt from wherever
		// the bottle currently is.
		iTween.StopByName(pourPosition.gameObject, "condimentBottleReverseBack");
		iTweenParams parameters = new iTweenParams();
		parameters.name = "condimentBottleReverse";
		parameters.isLocal = true;
		parameters.rotation = reverseAngle;
		parameters.time = 0.1f;
		parameters.onCompleteTarget = gameObject;
		parameters.onComplete = "OnBottleReversed";
		iTween.RotateTo(pourPosition.gameObject, parameters.ToHash());
	}
	
	/// <summary>
	/// iTween calls this by name when the tilt completes; the first in-dish dispatch happens here,
	/// and later ones come from the counter set up in PlayPouring.
	/// </summary>
	protected void OnBottleReversed() 
	{
		DispatchOnCondimentInDish ();
		PlayPouring();
	}
	
	protected virtual void PlayPouring() 
	{
		// The counter's duration is incrementPouredSpeed, which sets how often OnCounterTrigger
		// dispatches again during a pour.
		pouringCounter.SetTimeDuration(incrementPouredSpeed);
		pouringCounter.ActiveCounter();
		StartPourEffect();
	}
	
	protected virtual void StartPourEffect()
	{
		PlaySound();
	}

	
	protected void OnCounterTrigger(Counter counter)
	{
		DispatchOnCondimentInDish();
	}

	protected virtual void StopPourLiquid() 
	{
		// The flag is cleared before StopPourEffect, so effects that call ReverseBottleBack pass
		// its not-pouring check.
		liquidBeingPoured = false;
		iTween.StopByName(pourPosition.gameObject, "condimentBottleReverse");
		StopPourEffect();
		pouringCounter.DesactiveCounter();
		StopSound();
	}
	
	protected virtual void StopPourEffect()
	{
		
	}
	
	private void PlaySound()
	{
		// Looks up the first AudioSource on this object or its children on each call, and only
		// logs when there is none.
		AudioSource sound = transform.GetComponentInChildren<AudioSource>();
		if (sound != null)
		{
			sound.Play();
		}
		else
		{
			Debug.Log(gameObject.name + " doesnt have sounds");
		}
	}
	
	private void StopSound()
	{
		AudioSource sound = transform.GetComponentInChildren<AudioSource>();
		if (sound != null)
		{
			sound.Stop();
		}
		else
		{
			Debug.Log(gameObject.name + " doesnt have sounds");
		}
	}
	#endregion
}
