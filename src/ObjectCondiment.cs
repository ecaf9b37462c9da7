/*
 * Condiment that is placed whole. On drag end it raises the in-dish event and plays the drop sound
 * if released over a listed collider, and otherwise tweens back home.
 */
using UnityEngine;

public class ObjectCondiment : ICondiment
{
	AudioSource pickup;
	
	AudioSource drop;
	
	protected override void Start ()
	{
		base.Start();

        //输入3d物体
		Drag3d drag3d = GetComponent<Drag3d>();

		// The drag plane faces the override camera instead of the object's own axis.
		drag3d.SetPlane(-drag3d.overrideCamera.transform.forward, transform.position);

        //寻找子物体上的声音
		pickup = transform.FindChild("pickupsound").audio;
		drop = transform.FindChild("dropsound").audio;

		drag.OnDrag += OnDrag;
		drag.OnDragStart += OnDragStart;
		drag.OnDragEnd += OnDragEnd;	
	}
	
	protected override void OnDragStart (Drag3d drag3d)
	{
		base.OnDragStart(drag);
		
		pickup.Play();
	}
	
	protected override void OnDragEnd (Drag3d drag3d)
	{
		base.OnDragEnd(drag);

		// The raycast is repeated because base.OnDragEnd has already cleared
		// isOnFinalSceneCollider.
		if(IsOnFinalSceneCollider())
		{
			DispatchOnCondimentInDish();

			drop.Play();
		}
		else
		{
			GoBackInitialPosition();
		}

	}
}
