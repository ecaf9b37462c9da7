/*
 * Base class for draggable condiments. Start gets the mask point, the front point and (if not
 * assigned) the camera from the Condiments singleton. It also stores the starting local position
 * and a BringFrontObject from this object or a child, turns Drag3d off and hooks the touch
 * detector. A touch lifts the front object and starts the drag. Subclasses route Drag3d events
 * into OnDragStart, OnDrag and OnDragEnd. These raise the drag events, track whether the pointer
 * is over a listed final scene collider, and restore the lifted object. Subclasses call
 * DispatchOnCondimentInDish when the condiment is used.
 */
using UnityEngine;

[RequireComponent(typeof(Drag3d))]
public class ICondiment : MonoBehaviour
{
	public  Collider[] onFinalSceneColliders;	
    //调味品的种类
	public CondimentType condimentType;
	
	protected bool isOnFinalSceneCollider;

	protected Vector3 initialLocalPosition;
	
	public Camera condimentCamera;//main camera for condiment table scene

	CondimentMaskPoint maskPoint;

	CondimentFrontPoint frontPoint;
	
	BringFrontObject bringFrontObj;
	
	UnityInputDetectorBehaviour touch;

	public delegate void CondimentHandler(ICondiment condiment);
	public event CondimentHandler OnCondimentDragStart;
	public event CondimentHandler OnCondimentDragEnd;
	
	public event CondimentHandler OnCondimentInDish;
	
	protected Drag3d drag;	

	Vector3 origPos;

    public EatingReactionType eatingReactionType=EatingReactionType.none;
	
	public float reactionAmount = .3f;
				
	protected virtual void Start ()
	{
		maskPoint = Condiments.condiments.GetComponentInChildren<CondimentMaskPoint>();
		
		frontPoint = Condiments.condiments.GetComponentInChildren<CondimentFrontPoint>();

        //取调味品的调整物体
		bringFrontObj = GetComponent<BringFrontObject>();
		//如果为空的话去子物体里面获取，如果还为空的话处发报错信息
		if(bringFrontObj == null)
		{
			bringFrontObj = GetComponentInChildren<BringFrontObject>(); 
			if(bringFrontObj == null)
				Debug.LogError (gameObject.name);
		}
		
		initialLocalPosition = transform.localPosition;

		// The plane passes through the current position with its normal opposite the object's
		// forward axis. ObjectCondiment later resets it to face its drag camera.
		GetComponent<Drag3d>().SetPlane(-transform.forward, transform.position);
		
		if(condimentCamera == null)
			condimentCamera = Condiments.condiments.GetComponentInChildren<Camera>();
		
		drag = GetComponent<Drag3d>();
		
		// Drag3d stays off until OnTouch enables it, so dragging can only begin with a touch on
		// this object.
		if(drag != null)
			drag.enabled = false;
		
		touch = GetComponent<UnityInputDetectorBehaviour>();
		touch.OnTouch += OnTouch;
	}

	void OnTouch (UnityInputDetectorTouch touch)
	{
		BringForward();
		
		drag.enabled = true;
		drag.StartDragging();
	}
	
	protected virtual void OnDragStart(Drag3d drag3d)
	{
        //将正在调整位置的动画停下来(iTween插件)
		iTween.StopByName(gameObject, "GoBackInitialPosition");
		
		if(OnCondimentDragStart != null)
			OnCondimentDragStart(this);
	}

	protected virtual void OnDrag(Drag3d drag3d)
	{
		isOnFinalSceneCollider = IsOnFinalSceneCollider();
	}

	protected virtual void OnDragEnd(Drag3d drag3d)
	{
		if(OnCondimentDragEnd != null)
			OnCondimentDragEnd(this);
		
		isOnFinalSceneCollider = false;

        // Garlic and ChilliPiece keep their lifted front position after the drag. Every other type
        // returns to the stored local position.
        if (condimentType != CondimentType.Garlic && condimentType != CondimentType.ChilliPiece)
        {
            BringBack();
        }
	}
	
	protected virtual bool IsOnFinalSceneCollider()
	{
		Ray ray = condimentCamera.ScreenPointToRay(Input.mousePosition);
		// The ray is 100 units long and checks only the FinalSceneCollider layer. A hit counts
		// only if its collider is listed in onFinalSceneColliders, so an empty list always gives
		// false.
		RaycastHit[] hits = Physics.RaycastAll(ray, 100, (1 << LayerMask.NameToLayer("FinalSceneCollider")));

		foreach(RaycastHit hit in hits)
		{
			foreach(Collider col in onFinalSceneColliders)
				if(hit.transform.collider == col)
					return true;
		}

		return false;
	}
    //回到原初的位置
	public virtual void GoBackInitialPosition ()
	{	
        // The tween is local to match initialLocalPosition. Its name lets OnDragStart stop the
        // return if the bottle is picked up again mid-way.
        iTween.MoveTo(gameObject,iTween.Hash("easetype", iTween.EaseType.easeOutCubic,"name", "GoBackInitialPosition", "isLocal", true, "position", initialLocalPosition, "time", 1f, "oncompletetarget", gameObject, "oncomplete", "OnCondimentBack"));
	}
	
	//回调
	protected void OnCondimentBack()
	{
	}
	
	//调料瓶使用了之后执行的操作
	protected void DispatchOnCondimentInDish()
	{
		if(OnCondimentInDish != null)
			OnCondimentInDish(this);	
	}

    //调节调料瓶在frontpoint上

	protected void BringForward()
	{
		if(bringFrontObj != null)
		{
			// x is kept, y rises by 0.05 and z is taken from the front point. For example, (1, 2,
			// 5) with a front z of 0 becomes (1, 2.05, 0).
			Vector3 pos = new Vector3(bringFrontObj.transform.position.x, bringFrontObj.transform.position.y + .05f, frontPoint.transform.position.z);
			
			// The local position is saved before moving, so BringBack can put the object back
			// under its parent.
			origPos = bringFrontObj.transform.localPosition;
			bringFrontObj.transform.position = pos;
			
			PutParticleBehindMask();
		}
	}
	
	protected void BringBack()
	{
		if(bringFrontObj != null)
		{
			bringFrontObj.transform.localPosition = origPos; 
		}
	}

    //调味品的遮罩
	private void PutParticleBehindMask()
	{
		ParticleSystem particle = bringFrontObj.GetComponentInChildren<ParticleSystem>();

		if(particle != null)
		{
			// Only the particle system's z changes, set to the mask point's depth.
			particle.transform.position = Vector3Helper.ModifyZ(particle.transform.position, maskPoint.transform.position.z);
		}
	}
}
