/*
 * Advances the paged swipe container one page on each touch. When the move lands on page 8,
 * RollOver is invoked 0.6 seconds later to roll back to page 0.
 */
using UnityEngine;

public class FridgeSwitch : MonoBehaviour {

	public PagedSwipeContainer pagedSwipeContainer;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void OnTouch()
	{	
		RollPage();
	}
	
	private void RollPage()
	{
		int currentPage = pagedSwipeContainer.GetCurrentPage();
		pagedSwipeContainer.RollToPagePercent(currentPage+1, true, 0.001f);

		// For example, a touch on page 7 rolls to page 8 and schedules the wrap.
		if(currentPage + 1 == 8){
			Invoke ("RollOver",0.6f);
		}
	}

	private void RollOver () {
		pagedSwipeContainer.RollToPage (0, true);

	}
}
