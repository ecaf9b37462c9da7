/*
 * Holds an Empty or Full flag for one place an ingredient can sit; Start resets the flag to Empty.
 */
using UnityEngine;

public class IngredientSlot : MonoBehaviour 
{
	public enum State
	{
		Empty,
		Full
	}
	
	public Transform ingredientTransform;
	private State slotState;

	private void Start()
	{
		slotState = State.Empty;
	}

	public State GetSlotState()
	{
		return slotState;
	}

	public void SetSlotState(State state)
	{
		slotState = state;
	}
}
