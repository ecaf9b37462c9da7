/*
 * A lettuce leaf that is peeled by dragging downward. While it is touched, Update turns each
 * frame's downward pointer travel into dragSpeed and plays "LeafPeel" at that speed. When the peel
 * passes 20% of its length, the leaf plays the tear sound, tweens to the LeafPositionInBowl with
 * the same ID, becomes its child, plays the peel backwards and disables its collider. Leaves 1 to
 * 3 enable the next leaf at once. Leaf 4 does so from its move tween's completion callback, which
 * lets LeavesControl finish the sequence.
 */
using UnityEngine;

public class LeafInSalad : MonoBehaviour {
	
	bool onTouch;
	
	bool dragging;
	
	bool isAnimationPlaying;
	
	bool isIdelAnimationPlay;
	
	bool isAnimationPlayBack;
	
	Vector3 lastLeafPosition;
	
	float animationPercent;
	
	float dragSpeed;
	
	public int ID;
	
	public LeavesControl leavesControl;
	
	public GameObject leavesPosition;
	
	
	// Use this for initialization
	void Start () 
	{
		onTouch = false;
		isAnimationPlaying = false;
		isAnimationPlayBack = false;
		animationPercent = 0;
		dragSpeed = 0;
		isIdelAnimationPlay = true;
		
		// Only leaf 1 idles at the start. LeavesControl starts the idle of each later leaf when it
		// enables that leaf.
		if(this.ID == 1)
		{
			GetComponentInChildren<Animation>().Play("LeafIdle");
		}
		
		GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
		GetComponent<UnityInputDetectorBehaviour>().OnTouchRelease += OnTouchRelease;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(this.onTouch == true && DetectIfDragging()== true)
		{
			if(isAnimationPlaying == false)
			{
				isAnimationPlaying = true;
				isIdelAnimationPlay = false;
				GetComponentInChildren<Animation>().Play("LeafPeel");
				AnimationHelper.SetPlaySpeed(GetComponentInChildren<Animation>(), dragSpeed);
			}
			else
			{
				AnimationHelper.SetPlaySpeed(GetComponentInChildren<Animation>(), dragSpeed);
				foreach(AnimationState state in GetComponentInChildren<Animation>())    
				{
					// This fires once per leaf, because onTouch is cleared and the collider
					// disabled in the same step.
					if(state.name == "LeafPeel" && state.normalizedTime > 0.2f)  
					{
						this.leavesControl.PalyTearLecctuceSound();
						MoveToSaladBowl();
						// A negative speed plays the peel in reverse, so the leaf unrolls while it
						// moves to the bowl.
						AnimationHelper.SetPlaySpeed(GetComponentInChildren<Animation>(), (float)-0.3);
						isAnimationPlaying = false;
						isAnimationPlayBack = true;
						this.onTouch = false;
						collider.enabled = false;
					}
				}
			}
		}
		else if(this.isAnimationPlayBack == false && this.isIdelAnimationPlay == false)
		{
			// Speed 0 freezes the peel at its current frame when the pointer stops or moves up.
			// This is skipped while idling and during the reverse playback.
			AnimationHelper.SetPlaySpeed(GetComponentInChildren<Animation>(), (float)0);
		}
	}
	
	void OnTouch(UnityInputDetectorTouch touch)
	{
		Debug.Log("leaf: on touch");
		onTouch = true;
		
		lastLeafPosition = GetInputPosition();
	}
	
	void OnTouchRelease(UnityInputDetectorTouch touch)
	{
		onTouch = false;
	}
	
	//detect if we are dragging
	bool DetectIfDragging()
	{
		Vector3 curLeafPosition = GetInputPosition();
		
		// Only a fall in screen y counts. For example, a pointer moving from y 500 to 480 in 0.02
		// s gives (20 / 0.02) / 1000 = 1.0.
		if(curLeafPosition.y - lastLeafPosition.y < 0)
		{
			this.dragSpeed = (lastLeafPosition.y - curLeafPosition.y) / Time.deltaTime / 1000f;
			
			// The reference point moves only on downward frames, so after an upward move the
			// pointer must drop below the old point before peeling resumes.
			lastLeafPosition = GetInputPosition();
			
			return true;
		}
		else 
		{
			return false;
		}
	}
	
	//tmp method, return every 3d input position
	Vector3 GetInputPosition()
	{
		return Input.mousePosition;
	}
	
	//move to the salad position in the salad bowl
	void MoveToSaladBowl()
	{
		LeafPositionInBowl[] leafPosition = this.leavesPosition.GetComponentsInChildren<LeafPositionInBowl>();
		
		foreach(LeafPositionInBowl tmpLeaf in leafPosition)
		{
			if(this.ID == tmpLeaf.ID)
			{
				iTweenParams param = new iTweenParams();
				param.time = 0.5f;
				param.rotation = tmpLeaf.transform.rotation.eulerAngles;
				iTween.RotateTo(gameObject,param.ToHash());
				
				param.time = 1f;
				param.position = tmpLeaf.transform.position;
				param.onComplete = "LeafInBowl";
				param.onCompleteTarget = gameObject;
				iTween.MoveTo(gameObject, param.ToHash());
				
				this.transform.parent = tmpLeaf.transform;
				
				if(this.ID < 4)
				{
					this.leavesControl.RotateAndEnableNextLeaf(this.ID + 1);
				}
			}
		}
	}
	
	void LeafInBowl()
	{
		if(this.ID == 4)
		{
			this.leavesControl.RotateAndEnableNextLeaf(this.ID + 1);
		}
	}
}
