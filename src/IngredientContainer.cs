/*
 * Holds the ingredients the player drops in the fridge scene. Start records the container's world
 * position, scale and rotation, and InitializeContainerSize restores them.
 * PutIngredientInContainer takes the first empty SlotInContainer child and shows the next button.
 * It stops the container animation, tweens the ingredient into the slot and marks the slot full.
 * Slot occupancy is read from the SlotInContainer children each time rather than stored here, and
 * PutIngredientOutsideOfContainer and SetAllSlotsToEmpty free slots again.
 */
using UnityEngine;

public class IngredientContainer : MonoBehaviour {
	public enum ContainerState
	{
		empty,
		full,

	}
	
	private IngredientBase ingredientLinkedToContainer; //the ingredient put into this container
	
	private int emptySlotsNumber;
	
	public ContainerState containerState;

	private Vector3 originalSizeInFridge;  
	private Vector3 originalPositionInFridge;
	private Transform originalTransform;
	private Quaternion originalRotationInFridge;

	public FridgeScene fridgeScene;
	
	
	// Use this for initialization
	void Start () {
		
        Transform originalParent = transform.parent;
        // While the container is unparented, localScale equals its world scale, so the cached
        // values are world-space and can be restored under any parent.
        transform.parent = null;
		originalSizeInFridge = transform.localScale;
		originalPositionInFridge = transform.position;
		originalRotationInFridge = transform.rotation;
		
        transform.parent = originalParent;
		
		emptySlotsNumber = GetComponentsInChildren<SlotInContainer>().Length;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void InitializeContainerSize(){

		Transform originalParent = transform.parent;
		// This uses the same detach and reattach as Start, so the world-space values cached there
		// are applied correctly.
		transform.parent = null;

		transform.position = originalPositionInFridge;
		transform.localScale = originalSizeInFridge;
		transform.rotation = originalRotationInFridge;

		transform.parent = originalParent;
	}
	
	public ContainerState GetContainerState()
	{
		return containerState;
	}

    public void SetContainerState(ContainerState state)
    {
        containerState = state;
    }
	
	public void MoveIngredientToContainer(IngredientBase anIngredient)
	{
		anIngredient.transform.parent = transform;
		ingredientLinkedToContainer = anIngredient;

		// This path moves the ingredient to the world position of a child named Slot, not to a
		// SlotInContainer.
		Transform pos = transform.FindChild("Slot").transform;
			
		object[] parameters = { "easetype", iTween.EaseType.easeOutCubic, "position", pos.position, "time", 1f };
		iTween.MoveTo(anIngredient.gameObject, iTween.Hash(parameters));
		
		containerState = ContainerState.full;
	}

	public SlotInContainer GetEmptySlotInContainer(){
		
		SlotInContainer[] slots = GetComponentsInChildren<SlotInContainer>();

		foreach (SlotInContainer slot in slots) {
			// The result is the first empty slot in GetComponentsInChildren order, or null when
			// every slot is full.
			if(slot.GetSlotInContainerState() == SlotInContainer.SlotInContainerState.Empty)
			{
				return slot;
			}
		}
		
		return null;
	}

	public SlotInContainer PutIngredientInContainer(IngredientBase ingredient)
	{
		
		SlotInContainer slot = GetEmptySlotInContainer();
		if(slot != null){
			if(!fridgeScene.GetIfNextButtonEnabled())
			{
                fridgeScene.EnableNextButton();
			}
			// Rewind followed by Sample poses the animated object at its first frame before Stop,
			// so it is not left mid-animation.
			if (animation.isPlaying)
			{
				animation.Rewind();
				animation.Sample();
				animation.Stop();
			}
			
            GetComponentInChildren<AudioSource>().Play();
			
			// The ingredient is unparented while PositionIngredientOnTheContainer runs. It is then
			// parented to the slot, so the local tween to zero lands on the slot's origin.
			ingredient.transform.parent = null;
			
			ingredient.PositionIngredientOnTheContainer();

			ingredient.transform.parent = slot.transform;
			
			iTweenParams parameters = new iTweenParams();
			parameters.isLocal = true;
			parameters.time = 0.3f;
			parameters.onCompleteTarget = this.gameObject;
			parameters.position = Vector3.zero;

			iTween.MoveTo(ingredient.gameObject, parameters.ToHash());

			iTweenParams parameter = new iTweenParams();
			parameter.scale = ingredient.sizeInContainer;
			parameter.onCompleteTarget = ingredient.gameObject;
			parameter.time = 0.3f; 
			iTween.ScaleTo(ingredient.gameObject, parameter.ToHash());
			
			slot.SetSlotInContainerState(SlotInContainer.SlotInContainerState.Full);

			emptySlotsNumber -= 1;

			

			// When IngredientsHelper already lists three or more ingredients, the animal is not
			// redirected. With fewer, its eyes follow the finger and it looks at the container.
			if(IsIngredientNumberThree())
			{
				
			}else {
				AnimalManager.GetAnimal().StartEyeFollowFinger();
				AnimalManager.GetAnimal().StartLookAtTarget(transform);
			}
			
			return slot;
		}

		return null;
	}

	public void PutIngredientOutsideOfContainer(IngredientBase ingredient){
		// This requires the ingredient to still be parented to a SlotInContainer. It frees that
		// slot and detaches the ingredient.
		ingredient.transform.parent.GetComponent<SlotInContainer>().SetSlotInContainerState(SlotInContainer.SlotInContainerState.Empty);
		ingredient.transform.parent = null;
	}

	public int GetEmptySlotNumber()
	{
		// The count is rebuilt from the slot children on every call, so it reflects the current
		// occupancy.
		int emptyNumber = 0;
		SlotInContainer[] slots = GetComponentsInChildren<SlotInContainer>();
        foreach (SlotInContainer slot in slots)
        {
			if (slot.GetSlotInContainerState() == SlotInContainer.SlotInContainerState.Empty)
			{
				emptyNumber ++;
			}
        }

		return emptyNumber;
	}
	
	private bool IsIngredientNumberThree()
	{
		bool hit = false;

		if(IngredientsHelper.GetIngredients().Count >= 3)
		{
			hit = true;
		}
		
		return hit;
	}

	public void SetAllSlotsToEmpty(){
		SlotInContainer[] slots = GetComponentsInChildren<SlotInContainer>();
		foreach (SlotInContainer slot in slots) {
			slot.SetSlotInContainerState(SlotInContainer.SlotInContainerState.Empty);
		}
	}

}
