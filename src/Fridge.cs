/*
 * Drives the fridge door. Open swings the FridgeDoorHinge child to -90 degrees local Y over one
 * second, turns on the fan and shows the ingredient camera. Close rotates the door back to the
 * rotation cached in Start and turns these off. When the open tween finishes, iTween calls
 * FridgeDoorOpened by name on this object. That callback resets the lever, refills the baskets and
 * allows ingredient dragging 2.2 seconds later. The first opening rolls the swipe container out,
 * and later openings jump to a random page.
 */
using UnityEngine;

public class Fridge : MonoBehaviour {
	
	private enum FridgeDoorState{
		Open,
		Closed,
	}
	
	public ContainerInFridgeManager containerInFridgeManager;
	public FridgeScene fidgeScene;
	public PagedSwipeContainer pagedSwipeContainer;
	public NewIngredientVerticalControler newIngredientVerticalControler;
	
	
	// states of the fridge, open or close
	private FridgeDoorState fridgeDoorState;
	private bool isFirstOpen;
	
	private Vector3 startRotation; // cache for open-close fridge
	
	void Start () {
		isFirstOpen = true;
		// Cached so Close can rotate the hinge back to exactly this starting orientation.
		startRotation = transform.FindChild ("FridgeDoorHinge").localRotation.eulerAngles;
		
		if(gameObject.transform.localRotation.Equals(Vector3.zero))
		{
			fridgeDoorState = FridgeDoorState.Closed;
		}
		else{
			fridgeDoorState = FridgeDoorState.Closed;
		}
	}

	void Update () {
		
	}

	public void Open()
    {
		GetComponentInChildren<FanControl>().TurnOn();
		
        // The state check keeps repeated Open calls from replaying the sound and restarting the
        // tween.
        if (fridgeDoorState == FridgeDoorState.Closed)
        {	
			transform.FindChild ("FridgeDoorHinge").GetComponentInChildren<AudioSource> ().Play ();
			iTweenParams parameters = new iTweenParams();
			parameters.isLocal = true;
			parameters.rotation = new Vector3(0, -90, 0);
			parameters.time = 1f;
			// The callback is looked up by this string, so renaming FridgeDoorOpened would
			// silently stop the callback from running.
			parameters.onComplete = "FridgeDoorOpened";
			parameters.onCompleteTarget = gameObject;
			
			iTween.RotateTo(transform.FindChild("FridgeDoorHinge").gameObject, parameters.ToHash());	
			fridgeDoorState = FridgeDoorState.Open;
			
			fidgeScene.EnableIngredientCamera(true);
        }
    }

    public void Close()
    {
		GetComponentInChildren<FanControl>().TurnOff();
		// This is cleared on every Close, even when the door was already shut, so any later open
		// counts as a repeat open.
		isFirstOpen = false;
		
		if(fridgeDoorState == FridgeDoorState.Open)
		{	
			iTweenParams parameters = new iTweenParams();
			parameters.isLocal = true;
			parameters.rotation = startRotation;
			parameters.time = 1.5f;
			iTween.RotateTo(transform.FindChild("FridgeDoorHinge").gameObject, parameters.ToHash());
			fridgeDoorState = FridgeDoorState.Closed;
			
			fidgeScene.EnableIngredientCamera(false);
		}
    }

    private void FridgeDoorOpened()
    {
		GetComponentInChildren<DragLever>().animation.Play("LeverInitial");
		containerInFridgeManager.InitializeBaskets();
		containerInFridgeManager.TakeEmptyContainersBack();
		Invoke("EnableIngredientDrag", 2.2f);

		if(isFirstOpen){
			pagedSwipeContainer.RollOut();
			newIngredientVerticalControler.PlaySound("SlideFallSoundContainer");
		}else{
			// The int overload of Random.Range excludes its upper bound, so this picks one of
			// pages 0 to 4.
			pagedSwipeContainer.RollToPage(Random.Range(0, 5), false);
		}
    }
	
	private void EnableIngredientDrag()
	{
		fidgeScene.EableIngrediensDrag();
	}
}
