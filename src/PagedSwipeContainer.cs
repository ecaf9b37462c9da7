/*
 * Pages a child named contentcontainer through the window formed by this object's collider, one
 * page being the window's height, or its width when isVertical is false. RollToPage and
 * RollToPagePercent compute how far the container must shift so a page lines up with the window,
 * then tween or set it in local space; OnRollOutComplete reads back the page at the window's
 * lower-left corner and returns the state to InActive.
 */
using UnityEngine;

public class PagedSwipeContainer : MonoBehaviour {
	public float distanceBeforeDrag = 0.05f;
	public float deceleration = 1.5f;
	public bool isVertical = true;
	public float endZoneSpeedPerc = 0.25f; 
	public float maxFlickTime = 0.75f;
	private bool allowFlick = true;
	public AudioSource swipePageSound;
	public AudioSource itemSelectSound;
	
	private enum State {InActive, Dragging, RollingOut, WaitingForDrag};
	private State state;
	private GameObject container;

	private Vector3 dragOffset;
	private Vector3 lastWorldMouse;
    private Vector3 screen;
	private Vector3 lastMovement;
	private float draggedDistance;
	private float dragStartTime;
	private int currentPage;
    /// <summary>
    /// The first RollToPage after Start uses a 2 second bounce; every later one uses a 0.5 second
    /// elastic ease.
    /// </summary>
    private bool firstTimeFallDown;
	
	[SerializeField]
	private Camera cameraToUse;
    [SerializeField]
    private bool fitHorizontallyToCamera;
	
	
	void Start () {
		container = transform.Find("contentcontainer").gameObject;
        FitToCamera();
        firstTimeFallDown = true;
        fridgeSceneStarted = false;
	}
	
    public Camera GetCameraToUse()
    {
        return cameraToUse != null ? cameraToUse : Camera.main;
    }

    private void FitToCamera()
    {
        if (!fitHorizontallyToCamera)
        {
            return;
        }
        if (cameraToUse == null)
        {
            return;
        }

        if (!cameraToUse.isOrthoGraphic)
        {
            Debug.Log("3D cameras are not supported for fitting yet");
        }
        else
        {
            // Camera's x range in world space
            float minX = cameraToUse.ViewportToWorldPoint(Vector3.zero).x;
            float maxX = cameraToUse.ViewportToWorldPoint(Vector3.one).x; 

            // Fit list area (relying specifically on box colliders)
            BoxCollider box = collider as BoxCollider;
            // Viewport x 0 and 1 give the camera's left and right edges, so the window becomes
            // exactly the visible width, centred on it relative to this transform.
            box.center = Vector3Helper.ModifyX(box.center, (maxX + minX) / 2 - transform.position.x);
            box.extents = Vector3Helper.ModifyX(box.extents, (maxX - minX) / 2);

            // Fit content so it rolls out nicely
            BoxCollider containerBox = container.collider as BoxCollider;
            // The container width is rounded up to whole pages, so 2.5 pages wide becomes 3, and
            // the tiny extra keeps the truncating page count in RollToPage from yielding 2 after
            // float error.
            float newContainerWidth = Mathf.Ceil(containerBox.size.x / box.size.x) * box.size.x + 0.00001f;
            float newContainerCenterX = (containerBox.bounds.min.x + containerBox.bounds.min.x + newContainerWidth) / 2;
            containerBox.center = Vector3Helper.ModifyX(containerBox.center, newContainerCenterX - containerBox.transform.position.x);
            containerBox.extents = Vector3Helper.ModifyX(containerBox.extents, newContainerWidth / 2);
        }
    }

	private int SortCamera(Camera a, Camera b) {
		if (a.depth > b.depth) {
			return -1;
		} else if (a.depth == b.depth) {
			return 0;
		} else {
			return 1;
		} 
	}
	
	/// <summary>
	/// Records the rounded page under the window corner, then requests page 5, which RollToPage
	/// clamps to the last page that fits.
	/// </summary>
	public void RollOut() {
		// The 0.01 inset samples just inside the window's lower-left corner rather than on its
		// edge.
		Vector3 pos = collider.bounds.min + new Vector3(0.01f, 0.01f, 0.0f);
		currentPage = GetPageForContainerItem(pos, true);
		RollToPage(5, false);
	}
	
	/// <summary>
	/// containerOffset is how far the container's start sits from the window's start, and the shift
	/// places the container start targetPage pages behind it. Example: page height 2, container
	/// start 4 below the window, target 1: rollOutOffset -2, rollOffset -2 - (-4) = 2, so the
	/// container moves up 2.
	/// </summary>
	public void RollToPage(int targetPage, bool immediate) {
		Bounds box = collider.bounds;
		Bounds containerBox = container.collider.bounds;
		float elementHeight;
		float containerOffset;
        int noOfElements;
		
		if (isVertical) {
			containerOffset = containerBox.min.y - box.min.y;
			elementHeight = box.size.y;
			// The 0.1 added on the vertical axis absorbs float error in the page count; with less
			// than one whole page the clamp yields page -1, one page beyond the start.
			noOfElements = (int)((containerBox.size.y + 0.1f) / elementHeight);
		} else {
			containerOffset = containerBox.min.x - box.min.x;
			elementHeight = box.size.x;
			noOfElements = (int)(containerBox.size.x / elementHeight);
		}
		
		targetPage = Mathf.Max(0, targetPage);
		targetPage = Mathf.Min(noOfElements - 1, targetPage);
		
		float rollOutOffset = -targetPage * elementHeight;
		float rollOffset = rollOutOffset - containerOffset;
		Vector3 offsetAmount = isVertical ? new Vector3(0, rollOffset, 0) : new Vector3(rollOffset, 0, 0);
		
		iTweenParams tweenParams = new iTweenParams();
		if(firstTimeFallDown){
			tweenParams.time = 2.0f;
			tweenParams.easeType = iTween.EaseType.easeOutBounce;
			firstTimeFallDown = false;
		}else{
			tweenParams.time = 0.5f;
            tweenParams.easeType = iTween.EaseType.easeOutElastic;
		}
		
		
		tweenParams.position = container.transform.position + offsetAmount;
		// MoveTo with isLocal sets localPosition, so the world target is converted into this
		// transform's space, the container's parent.
		tweenParams.position = transform.InverseTransformPoint(tweenParams.position);
		tweenParams.isLocal = true;
		tweenParams.onComplete = "OnRollOutComplete";
		tweenParams.onCompleteTarget = this.gameObject;
		if (!immediate) {
			iTween.MoveTo(container.gameObject, tweenParams.ToHash());	
			state = State.RollingOut;
		} else {
			container.transform.localPosition = tweenParams.position;
			OnRollOutComplete();
		}
	}
	
	/// <summary>
	/// Same target as RollToPage but covers only percent of the shift, so 0.5 stops halfway. It
	/// always uses a 0.5 second cubic ease, counts pages without the 0.1 tolerance, and an
	/// immediate move leaves currentPage and state untouched.
	/// </summary>
	public void RollToPagePercent(int targetPage, bool immediate, float percent) {
		Bounds box = collider.bounds;
		Bounds containerBox = container.collider.bounds;
		float elementHeight;
		float containerOffset;
        int noOfElements;
		
		if (isVertical) {
			containerOffset = containerBox.min.y - box.min.y;
			elementHeight = box.size.y;
			noOfElements = (int)(containerBox.size.y / elementHeight);
		} else {
			containerOffset = containerBox.min.x - box.min.x;
			elementHeight = box.size.x;
			noOfElements = (int)(containerBox.size.x / elementHeight);
		}
		
		targetPage = Mathf.Max(0, targetPage);
		targetPage = Mathf.Min(noOfElements - 1, targetPage);
		
		float rollOutOffset = -targetPage * elementHeight;
		float rollOffset = rollOutOffset - containerOffset;
		Vector3 offsetAmount = isVertical ? new Vector3(0, rollOffset, 0) : new Vector3(rollOffset, 0, 0);
		
		iTweenParams tweenParams = new iTweenParams();
		tweenParams.time = 0.5f;
		tweenParams.easeType = iTween.EaseType.easeOutCubic;
		
		tweenParams.position = container.transform.position + offsetAmount * percent;
		tweenParams.position = transform.InverseTransformPoint(tweenParams.position);
		tweenParams.isLocal = true;
		tweenParams.onComplete = "OnRollOutComplete";
		tweenParams.onCompleteTarget = this.gameObject;
		if (!immediate) {
			iTween.MoveTo(container.gameObject, tweenParams.ToHash());	
			state = State.RollingOut;
		} else {
			container.transform.localPosition = tweenParams.position;
		}
	}
	
	private void OnRollOutComplete() {
		Vector3 pos = collider.bounds.min + new Vector3(0.01f, 0.01f, 0.0f);
		currentPage = GetPageForContainerItem(pos, false);
		state = State.InActive;
		// This one basically states that we are in the fridge scene , and somehow reached the 
		// fridge list end. so rememeber that this is diffrent from RollOut() :(
		if(currentPage > 0 && currentPage == GetComponent<NewIngredientVerticalControler>().GetPageNumber() - 1){
			RollToPage(0, true);
		}
	}
	
	public bool IsSwiping() {
		return state == State.Dragging;
	}
	
	/// <summary>
	/// An explicit rollout or an out-of-bounds container snaps to a page via RollOut; otherwise the
	/// container stays and only the page and state are refreshed.
	/// </summary>
	private void StopSwiping(bool doRollOut) {
		if (doRollOut) {
			RollOut();
		} else if (IsOutOfBounds()) {
			RollOut();
		} else {
			OnRollOutComplete();
		}
	}

	private Vector3 GetWorldMouse()
    {
        Vector3 worldMouse = new Vector3();
        // For emulator only
        Vector3 mousePositionWhenRunOnEditor = Application.isEditor ? Input.mousePosition : (Vector3)Input.touches[0].position;

        if (cameraToUse.isOrthoGraphic)
        {
            worldMouse = cameraToUse.ScreenToWorldPoint(mousePositionWhenRunOnEditor);
        }
        else
        {
            screen = cameraToUse.WorldToScreenPoint(transform.position);
            worldMouse = cameraToUse.ScreenToWorldPoint(
                new Vector3(mousePositionWhenRunOnEditor.x, mousePositionWhenRunOnEditor.y, screen.z));
        }

        // force z the same
        worldMouse.z = container.transform.position.z;
        return worldMouse;
    }
	
	/// <summary>
	/// Divides the distance from the container's start by the page size: with page height 2 and a
	/// point 5.2 above the start the ratio is 2.6, giving 3 when rounded and 2 when truncated;
	/// truncation goes toward zero, so -0.5 also gives 0.
	/// </summary>
	public int GetPageForContainerItem(Vector3 worldPosition, bool round) {
		Bounds containerBox = container.collider.bounds;
		float elementHeight;
		
		float containerWordPos;
		if (isVertical) {
			elementHeight = collider.bounds.size.y;
			containerWordPos = (worldPosition.y - containerBox.min.y) / elementHeight;
		} else {
			elementHeight = collider.bounds.size.x;
			containerWordPos = (worldPosition.x - containerBox.min.x) / elementHeight;
		}
		
		int currentPage = round ? Mathf.RoundToInt(containerWordPos) : (int)containerWordPos;
		return currentPage;
	}
	
	private bool IsOutOfBounds() {
		float outOfBoundsCorrection = 0;
		return IsOutOfBounds(out outOfBoundsCorrection);
	}
	
	/// <summary>
	/// The container must cover the window on the paging axis. Start edges are checked before end
	/// edges and only the first gap is reported; correction is the shift that closes it, negative
	/// when the container's start sits past the window's start.
	/// </summary>
	private bool IsOutOfBounds(out float correction) {
		Bounds box = collider.bounds;
		Bounds containerBox = container.collider.bounds;

		bool hasOutOfBounds = false;
		if (isVertical) {
			if (containerBox.min.y > box.min.y) {
				hasOutOfBounds = true;
				correction = box.min.y - containerBox.min.y;
			} else if (containerBox.max.y < box.max.y) {
				hasOutOfBounds = true;
				correction = box.max.y - containerBox.max.y;
			} else {
				correction = 0f;
			}
		} else {
			if (containerBox.min.x > box.min.x) {
				hasOutOfBounds = true;
				correction = box.min.x - containerBox.min.x;
			} else if (containerBox.max.x < box.max.x) {
				hasOutOfBounds = true;
				correction = box.max.x - containerBox.max.x;
			} else {
				correction = 0f;
			}
		}
		
		return hasOutOfBounds;
	}
    public int GetCurrentPage(){
        return currentPage;
    }
	bool fridgeSceneStarted;
	public void FridgeSceneStart(bool flag){
		fridgeSceneStarted = flag;
	}
}
