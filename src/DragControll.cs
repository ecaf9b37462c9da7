/*
 * Handles dragging a finished sushi piece onto a plate. RecordStartScale must run before any drag,
 * because both the shrink and the regrow scale from startScale. Starting a drag turns the panda
 * toward the piece, turns physics on, rotates the piece and shrinks it to 90%. A drop over the
 * plate's detector parents the piece to an empty slot, lets gravity settle it and removes its
 * Drag3d. Any other drop returns it to the board and regrows it.
 */
using UnityEngine;

public class DragControll : MonoBehaviour 
{
	public PlateForSushi plate;

	private Vector3 positionOnBoard;
	private Vector3 startScale;

	private Drag3d drag3d;
	private void Start () 
	{
		positionOnBoard = transform.position;
		drag3d = GetComponent<Drag3d>();
		drag3d.OnDragStart += OnDragStart;
		drag3d.OnDragEnd += OnDragEnd;
	}

	private void OnDragStart(Drag3d drag3d)
	{
		Panda.GetInstance().StartEyeFollowFinger();
		Panda.GetInstance().StartLookAtTarget(this.transform);
		// A non-trigger, non-kinematic collider lets the piece collide and be pushed while it is
		// dragged.
		collider.isTrigger = false;
		rigidbody.isKinematic = false;
		RotateSushi();
		ScaleSushi(0.9f);
	}

	private void RotateSushi()
	{
		iTweenParams rotationParam = new iTweenParams();
		rotationParam.rotation = new Vector3(0,0,90);
		rotationParam.time = 0.2f;
		iTween.RotateTo(gameObject,rotationParam.ToHash());
	}

	private void ScaleSushi(float scaleFactor)
	{
		Vector3 scaledSushi = startScale * scaleFactor;
		transform.localScale = scaledSushi;
	}

	public void RecordStartScale()
	{
		startScale = transform.localScale;
	}

	private void OnDragEnd(Drag3d drag3d)
	{
		Panda.GetInstance().StopEyeFollowFinger();
		Panda.GetInstance().StopLookAtTarget();

		if(collider.bounds.Intersects(plate.detector.bounds))
		{
			plate.PlayPutSushiSound();
			gameObject.layer = LayerMask.NameToLayer("unityinputreceiver");
			SlotOnPlate slot = plate.GetEmptySlot();
			gameObject.transform.parent = slot.transform;
			collider.isTrigger = false;
			rigidbody.useGravity = true;
			// Unhooking and destroying the Drag3d makes the drop final, so the piece cannot be
			// dragged again.
			DraggingEnded();
		}
		else
		{
			MoveBack();
		}
	}

	private void FreezeSushi()
	{
		rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		rigidbody.mass = 5;
	}

	private void PutOnPlate()
	{
		SlotOnPlate slot = plate.GetEmptySlot();
		Vector3 positionOfSlot = slot.transform.position;
		positionOfSlot.y += collider.bounds.extents.x;
		
		collider.enabled = false;
		iTweenParams translationParam = new iTweenParams();
		translationParam.position = positionOfSlot;
		translationParam.time = 1;
		iTween.MoveTo(gameObject,translationParam.ToHash());

		translationParam.rotation = new Vector3(0,0,90);
		translationParam.time = 1;
		iTween.RotateTo(gameObject,translationParam.ToHash());


		slot.isEmpty = false;
	}

	private void MoveBack()
	{
		// The collider stays off while the piece regrows from zero scale. iTween then calls
		// EnableCollider by name through onComplete.
		collider.enabled = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.isKinematic = true;
		transform.localScale = Vector3.zero;
		transform.position = positionOnBoard;
		transform.localRotation = Quaternion.Euler(Vector3.zero);
		ScaleTo(startScale,0.2f);
	}

	private void ScaleTo(Vector3 scale , float time)
	{
		iTweenParams startShrinkParam = new iTweenParams();
		startShrinkParam.scale = scale ;
		startShrinkParam.time = time;
		startShrinkParam.onComplete = "EnableCollider";
		startShrinkParam.onCompleteTarget = gameObject;
		iTween.ScaleTo(gameObject , startShrinkParam.ToHash());
		
	}

	private void EnableCollider()
	{
		collider.enabled = true;
	}

	private void DraggingEnded()
	{
		drag3d.OnDragStart -= OnDragStart;
		drag3d.OnDragEnd -= OnDragEnd;
		Destroy(drag3d);
	}
}
