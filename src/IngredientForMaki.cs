/*
 * Controls one maki ingredient on its way from its bowl to the sushi. Touching it while it is not
 * on the board triggers the animal's reaction and unparents it. Dragging detaches it, restores its
 * bowl angle in world space and plays a shake. A drop over the detector takes an empty sushi slot,
 * lets physics settle it with limited freedom, reports to the sushi and unhooks all input; any
 * other drop puts it back in its bowl and regrows it. Public methods let the sushi freeze, shrink
 * away or resize it after rolling.
 */
using UnityEngine;

public class IngredientForMaki : IngredientBase
{
	public enum State
	{
		InTheBowl,
		OnTheBoard,
		InSushi
	}

	private RestaurantAnimal animal;

	[SerializeField]
	private Collider detectorCollider;

	[SerializeField]
	private Sushi sushi;

	[SerializeField]
	private SushiScene scene;

	public Mesh swapMesh;

	public Vector3 sizeInSushi;

	public State state = State.InTheBowl;

	private IngredientSlot ingredientSlotOnBoard;

	private Transform startParent;
	private Vector3 startPosition;
	private Quaternion startRotation;
	private Vector3 startScale;

	private Animation shakeAnimation;

	#region module : 

	private void Start()
	{
		animal = AnimalManager.GetAnimal();
		// The random spin about z is set before the start pose is recorded, so each ingredient
		// rests at its own angle and returns to that same angle when put back.
		transform.localEulerAngles = new Vector3(0f,90f,Random.Range(-180f,180f));

		startParent = transform.parent;
		startPosition = transform.localPosition;
		startRotation = transform.localRotation;
		startScale = transform.localScale;
		shakeAnimation = GetComponentInChildren<Animation>();

		drag3d = GetComponent<Drag3d>();
		UnityInputDetectorBehaviour inputDetector = GetComponent<UnityInputDetectorBehaviour>();
		// Input is hooked only when both components exist; otherwise the ingredient ignores
		// touches and drags.
		if (drag3d != null && inputDetector != null) 
		{
			drag3d.OnDragStart += OnDragStart;
			drag3d.OnDragEnd += OnDragEnd;
			inputDetector.OnTouch += OnTouch;
		}
	}

	private void OnTouch(UnityInputDetectorTouch touch)
	{
		if(state != State.OnTheBoard)
		{
			AnimalReactionForIngredient();
			MoveOutFromConveyor();
		}
	}

	private void OnDragStart(Drag3d drag3d)
	{
		transform.parent = null;
		// With no parent, the world rotation is rebuilt as the bowl's rotation times the saved
		// local rotation, so the piece keeps its resting angle.
		transform.rotation = startParent.rotation * startRotation;
		shakeAnimation.Play();
		
	}

	private void OnDragEnd(Drag3d drag3d)
	{
		if(collider.bounds.Intersects(detectorCollider.bounds))
		{
			// A null slot means the sushi has no free place, and the ingredient goes back to its
			// bowl.
			IngredientSlot slot = sushi.GetEmptySlot();
			if(slot != null)
			{
				ingredientSlotOnBoard = slot;
				transform.parent = slot.transform;
				slot.SetSlotState(IngredientSlot.State.Full);
				GetComponent<Drag3d>().enabled = false;
				collider.isTrigger = false;
				rigidbody.useGravity = true;
				// Only y movement and x rotation stay free, so the piece can drop onto the board
				// and tip about x.
				rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
				Vector3 position = transform.position;
				// This adds a random vertical offset of up to half the height either way:
				// extents.y = 0.1 gives a shift in [-0.1, 0.1].
				position.y += Random.Range(-collider.bounds.extents.y,collider.bounds.extents.y);
				transform.position = position;

				shakeAnimation.Stop();
				shakeAnimation.wrapMode = WrapMode.Once;
				AnimationHelper.SetToPercentageAndPlay(shakeAnimation,1f,-1f);

				sushi.PutIngredientDone(this);
				// After 0.2 s, FreezeRotation replaces these constraints with x rotation frozen
				// alone, which frees position and the other two rotations.
				Invoke("FreezeRotation" ,0.2f);
				// Unhooking every input handler means a placed ingredient no longer responds to
				// touch or drag.
				drag3d.OnDragStart -= OnDragStart;
				drag3d.OnDragEnd -= OnDragEnd;
				GetComponent<UnityInputDetectorBehaviour>().OnTouch -= OnTouch;
			}
			else
			{
				PutBack();
			}
		}
		else
		{
			PutBack();
		}
	}

	private void FreezeRotation()
	{
		rigidbody.constraints = RigidbodyConstraints.FreezeRotationX;
	}

	private bool PutOnMaki()
	{
		if (ingredientSlotOnBoard != null) 
		{
			transform.parent = ingredientSlotOnBoard.transform;
			iTweenParams parameters = new iTweenParams();
			parameters.time = 1f;
			parameters.isLocal = true;
			parameters.position = Vector3.zero;
			parameters.onComplete = "PutIngredientDone";
			parameters.onCompleteTarget = sushi.gameObject;
			parameters.onCompleteParams = this;
			iTween.MoveTo(gameObject, parameters.ToHash());
			return true;
		}
		
		IngredientSlot slot = sushi.GetEmptySlot();
		if(slot != null)
		{
			ingredientSlotOnBoard = slot;
			transform.parent = slot.transform;
			iTweenParams parameters = new iTweenParams();
			parameters.time = 1f;
			parameters.isLocal = true;
			parameters.position = Vector3.zero;
			parameters.onComplete = "PutIngredientDone";
			parameters.onCompleteTarget = sushi.gameObject;
			parameters.onCompleteParams = this;
			iTween.MoveTo(gameObject , parameters.ToHash());
			slot.SetSlotState(IngredientSlot.State.Full);
			GetComponent<Drag3d>().enabled = false;
			return true;
		}
		
		return false;
	}

	private void PutBack()
	{
		AnimationHelper.SetToPercentage(shakeAnimation,0);
		transform.parent = startParent;
		transform.localPosition = startPosition;
		transform.localRotation = startRotation;
		// The piece starts from zero scale and tweens back to startScale; when the tween finishes,
		// MoveBackComplete enables the collider.
		transform.localScale = Vector3.zero;
		iTweenParams parameters = new iTweenParams();
		parameters.isLocal = true;
		parameters.scale = startScale;
		parameters.time = 0.5f;
		parameters.onComplete = "MoveBackComplete";
		parameters.onCompleteTarget = gameObject;
		iTween.ScaleTo(gameObject,parameters.ToHash());

		// If the ingredient was counted as on the board, its slot is freed, the sushi's empty
		// count is raised and the state returns to InTheBowl.
		if(state == State.OnTheBoard)
		{
			ingredientSlotOnBoard.SetSlotState(IngredientSlot.State.Empty);
			ingredientSlotOnBoard = null;
			sushi.IncreaseEmptySlotNumber();
			state = State.InTheBowl;
		}
	}

	private void MoveBackComplete()
	{
		collider.enabled = true;
	}

	private void AnimalReactionForIngredient()
	{
		animal.AnimalSeeIngredientReaction(this);
	}

	private void MoveOutFromConveyor()
	{
		transform.parent = null;
	}

	private void SetDragPlane()
	{
		Plane plane = new Plane(detectorCollider.gameObject.transform.position,transform.position,transform.position + Vector3.up);
		GetComponent<Drag3d>().pointIn = transform.position;
		GetComponent<Drag3d>().normal = plane.normal;
		GetComponent<Drag3d>().StartDragging();
	}

	#endregion


	#region public : 

	public void FreezeIngredient()
	{
		rigidbody.isKinematic = true;
	}

	/// <summary>
	/// The ingredient shrinks to zero in 0.2 s. ShrinkedIngredient then restores the scale and
	/// deactivates it, so a later SetActive(true) shows it at full size.
	/// </summary>
	public void ShrinkIngredient()
	{
		iTweenParams shrinkParam = new iTweenParams();
		shrinkParam.time = 0.2f;
		shrinkParam.scale = Vector3.zero;
		shrinkParam.onComplete = "ShrinkedIngredient";
		shrinkParam.onCompleteTarget = this.gameObject;
		iTween.ScaleTo(gameObject , shrinkParam.ToHash());
	}

	private void  ShrinkedIngredient()
	{
		gameObject.transform.localScale = startScale;
		gameObject.SetActive(false);
	}

	public void EnlargeIngredient()
	{
		// One random offset in [-0.1, 0.1] is added to both x and y and kept in sizeInSushi, so
		// the offsets add up across calls: x = 1 plus 0.05 gives 1.05 on x and y, with z
		// unchanged.
		float ingredientScale = Random.Range(-0.1f,0.1f);
		sizeInSushi.x += ingredientScale;
		sizeInSushi.y += ingredientScale;
		transform.localScale = sizeInSushi;
		transform.localEulerAngles = new Vector3(0f,0f,Random.Range(-180f,180f));
	}

	public override Color GetIngredientColor()
	{
		return color;
	}
	#endregion
}
