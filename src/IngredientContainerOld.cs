/*
 * Tracks a single linked IngredientBase and an empty or full state. MoveIngredientToContainer
 * reparents the ingredient and tweens it to the world position of the Slot child over one second
 * with cubic ease-out. DetachIngredient clears both the link and the state, and HideContainer and
 * ShowContainer toggle a renderer.
 */
using UnityEngine;

public class IngredientContainerOld : MonoBehaviour {
	public enum ContainerState
	{
		empty,
		full,

	}
	
	private IngredientBase ingredientLinkedToContainer; //the ingredient put into this container
	
	public ContainerState containerState;
	
	// Use this for initialization
	void Start () {
		
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public ContainerState GetContainerState()
	{
		return containerState;
	}
	
	public void SetContainerState(ContainerState state)
	{
		containerState = state;
	}
	
	public IngredientBase GetIngredientLinkedToContainer()
	{
		return ingredientLinkedToContainer;
	}
	
	public void MoveIngredientToContainer(IngredientBase anIngredient)
	{
		// The ingredient is reparented before the tween, so it moves with the container from then
		// on.
		anIngredient.transform.parent = transform;
		ingredientLinkedToContainer = anIngredient;
		
		
		
		Transform pos = transform.FindChild("Slot").transform;
			
		object[] parameters = { "easetype", iTween.EaseType.easeOutCubic, "position", pos.position, "time", 1f };
		iTween.MoveTo(anIngredient.gameObject, iTween.Hash(parameters));
		
		containerState = ContainerState.full;
	}
	
	public void DetachIngredient()
	{
		ingredientLinkedToContainer = null;
		containerState = ContainerState.empty;	
	}
	
	public void HideContainer()
	{
		// GetComponentInChildren returns only one renderer, so any other renderers under this
		// object keep their visibility.
		GetComponentInChildren<Renderer>().enabled = false;	
	}
	
	public void ShowContainer()
	{
		GetComponentInChildren<Renderer>().enabled = true;
	}

}
