using UnityEngine;

/// <summary>
/// Holds the baskets (IngredientContainer) in front of the fridge. When the fridge opens, each
/// basket's state is set from its slots, and the empty ones are put back in their place.
/// </summary>
public class ContainerInFridgeManager : MonoBehaviour {

	public void InitializeBaskets() {
		foreach(IngredientContainer container in GetComponentsInChildren<IngredientContainer>()) {
			int slots = container.GetComponentsInChildren<SlotInContainer>().Length;
			if(container.GetEmptySlotNumber() == slots) {
				container.SetContainerState(IngredientContainer.ContainerState.empty);
			} else {
				container.SetContainerState(IngredientContainer.ContainerState.full);
			}
		}
	}

	public void TakeEmptyContainersBack() {
		foreach(IngredientContainer container in GetComponentsInChildren<IngredientContainer>()) {
			if(container.GetContainerState() == IngredientContainer.ContainerState.empty) {
				container.SetAllSlotsToEmpty();
				container.InitializeContainerSize();
			}
		}
	}
}
