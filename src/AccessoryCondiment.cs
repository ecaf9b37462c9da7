/*
 * Makes a draggable accessory condiment. Start locks dragging to a plane facing the drag camera
 * through the object's position, finds its pickup and drop sounds, and hooks the drag events. A
 * drop over the final scene collider dispatches the in-dish event and plays the drop sound. Any
 * other drop sends the object back to its start position. MoveToPositionOnCup reparents the object
 * under the serialized cup anchor and plays that anchor's animation.
 */
using UnityEngine;

public class AccessoryCondiment : ICondiment 
{	
	AudioSource pickup;
	AudioSource drop;
	[SerializeField]
	private Transform positionOnCup;
	
	protected override void Start () 
	{
		base.Start();
		Drag3d drag3d = GetComponent<Drag3d> ();
		// The plane's normal is the camera's backward direction, so dragging moves the object
		// parallel to the screen at its current depth.
		drag3d.SetPlane (-drag3d.overrideCamera.transform.forward, transform.position);
		pickup = transform.FindChild ("pickupsound").audio;
		drop = transform.FindChild ("dropsound").audio;
		drag.OnDragStart += OnDragStart;
		drag.OnDragEnd += OnDragEnd;
		drag.OnDrag += OnDrag;
	}
	
	protected override void OnDragStart(Drag3d drag3d)
	{
		base.OnDragStart(drag);
		pickup.Play ();
	}
	
	protected override void OnDragEnd(Drag3d drag3d)
	{
		base.OnDragEnd(drag);
	    
		if (IsOnFinalSceneCollider())
		{
			DispatchOnCondimentInDish();
			drop.Play ();
		}
		else
		{
			GoBackInitialPosition();
		}
	}

	public void MoveToPositionOnCup()
	{
		transform.parent = positionOnCup;
		transform.rotation = positionOnCup.rotation;
		// Setting the parent alone keeps the world position, so the local position is zeroed to
		// put the object on the anchor's origin.
		transform.localPosition = Vector3.zero;
		transform.parent.animation.Play ();
	  }
	
	private void RotateToAdjustCup()
	{
		transform.rotation = positionOnCup.rotation;
	}
	
	private void PutCondimentInDish(ICondiment condiment)
	{
		Camera condimentCamera = Condiments.condiments.GetComponentInChildren<Camera>();
		Vector3 screenPosOfObject = condimentCamera.WorldToScreenPoint(condiment.transform.position);
		Camera mainCam = Camera.main;
		screenPosOfObject.z = mainCam.WorldToScreenPoint(transform.position).z;
		Vector3 backInMainCamera = mainCam.ScreenToWorldPoint (screenPosOfObject);
		condiment.transform.parent = null;
		condiment.transform.position = backInMainCamera;
	}
}
