/*
 * Keeps a dragged fridge ingredient inside limit planes while limiting is enabled. Ingredients are
 * hooked up through AddListenerForIngredient. Each OnIngredientDrag call clamps the ingredient's
 * position against every IngredientsInFridgeDragLimit found under fridgeScene at Start.
 * EnableLimit turns the clamping on or off, and it starts off.
 */
using UnityEngine;

public class ingredientInFridgeListener : MonoBehaviour {
	
	IngredientsInFridgeDragLimit[] ingredientDragLimits;
	bool enableLimit;
	public FridgeScene fridgeScene;
	
	// Use this for initialization
	void Start () {
		ingredientDragLimits = fridgeScene.GetComponentsInChildren<IngredientsInFridgeDragLimit>();
		enableLimit = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnIngredientDrag(IngredientBase anIngredient) {
		if (enableLimit) {
			limitIngredientPosition(anIngredient);
		}
	}
	
	void limitIngredientPosition(IngredientBase anIngredient) {
		
		// Renderer.bounds is a world-space box, so these half-sizes pad each limit so that the box
		// edge stops at the limit rather than the position itself.
		float objectRendererBoundsExtentsX = anIngredient.GetComponentInChildren<Renderer>().bounds.extents.x;
		float objectRendererBoundsExtentsZ = anIngredient.GetComponentInChildren<Renderer>().bounds.extents.z;
		float objectRendererBoundsExtentsY = anIngredient.GetComponentInChildren<Renderer>().bounds.extents.y;
		
		foreach (IngredientsInFridgeDragLimit limit in ingredientDragLimits) {
			
			if (limit.axisLimit == IngredientsInFridgeDragLimit.AxisLimit.OnXPositive) {
				// Example: a limit at x 5 and a half-width of 0.5 cap x at 4.5, so a position of
				// 4.8 becomes 4.5.
				if (anIngredient.transform.position.x > limit.GetLimitPosition().x - objectRendererBoundsExtentsX) {
					anIngredient.transform.position = Vector3Helper.ModifyX(anIngredient.transform.position,
					                                                        limit.GetLimitPosition().x - objectRendererBoundsExtentsX);
				}
			}
			
			if (limit.axisLimit == IngredientsInFridgeDragLimit.AxisLimit.OnXNegative) {
				if (anIngredient.transform.position.x < limit.GetLimitPosition().x + objectRendererBoundsExtentsX) {
					anIngredient.transform.position = Vector3Helper.ModifyX(anIngredient.transform.position,
					                                                        limit.GetLimitPosition().x + objectRendererBoundsExtentsX);
				}
			}
			
			// OnZ and OnYNegative bound only from below, like OnXNegative; no check caps z or y
			// from above.
			if (limit.axisLimit == IngredientsInFridgeDragLimit.AxisLimit.OnZ) {
				if (anIngredient.transform.position.z < limit.GetLimitPosition().z + objectRendererBoundsExtentsZ) {
					anIngredient.transform.position = Vector3Helper.ModifyZ(anIngredient.transform.position,
					                                                        limit.GetLimitPosition().z + objectRendererBoundsExtentsZ);
				}
			}
			
			if (limit.axisLimit == IngredientsInFridgeDragLimit.AxisLimit.OnYNegative) {
				if (anIngredient.transform.position.y < limit.GetLimitPosition().y + objectRendererBoundsExtentsY) {
					anIngredient.transform.position = Vector3Helper.ModifyY(anIngredient.transform.position,
					                                                        limit.GetLimitPosition().y + objectRendererBoundsExtentsY);
				}
			}
		}
	}
	
	/// <summary>
	/// A handler added twice runs twice per drag; RemoveListenerForIngredient removes one
	/// subscription.
	/// </summary>
	public void AddListenerForIngredient(IngredientBase ingredient) {
		ingredient.OnIngredientDrag += OnIngredientDrag;
	}
	
	public void RemoveListenerForIngredient(IngredientBase ingredient) {
		ingredient.OnIngredientDrag -= OnIngredientDrag;
	}
	
	public void EnableLimit(bool flag) {
		enableLimit = flag;
	}
}
