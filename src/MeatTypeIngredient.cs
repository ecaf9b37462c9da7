/*
 * Tracks how far a meat ingredient is cooked and shows it by setting a float on each child
 * renderer's material. The setter and the getter both ask the scene's CookingScene for the final
 * scene and utensil in use. When no CookingScene is found, they fall back to any FryingPanUtensil.
 * A wok final scene, or a frying pan or oven, routes the value to the fried level and the "_Fried"
 * blend. A soup final scene, or any other utensil, routes it to the inherited cooked level and the
 * "_Cooked" blend. GetCookedLevel reads back whichever level SetCookedLevel would have written.
 */
using UnityEngine;

public class MeatTypeIngredient : IngredientBase {
	private CookingScene cookingScene; 
	private Utensil currentUsedUtensil; 
	private FinalUtensil currentFinalScene; 
	private float friedLevel; 
	private Renderer[] renderers;
	
	public MeatTypeIngredient ()
	{
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public override void SetCookedLevel (float cookedLevel)
	{
		Debug.Log(friedLevel.ToString());
		// Looked up once, inactive children included, and ChangeMaterialBlend needs it filled
		// before it loops.
		if (renderers == null)
			renderers = this.GetComponentsInChildren<Renderer>(true);
		
		if (cookingScene == null)
			cookingScene = UnityObjectHelper.FindObjectByType<CookingScene>();
		
		if (cookingScene != null )
		{
			currentFinalScene = cookingScene.GetFinalSceneInUse();
			currentUsedUtensil = cookingScene.GetUtensilInUse();	
		}	
		else 
		{
			currentUsedUtensil = UnityObjectHelper.FindObjectByType<FryingPanUtensil>();	
		}
		if (currentFinalScene != null )
		{
			if ( currentFinalScene is WokFinalUtensil ) 
			{
				// friedLevel is the lower bound, so the fried level can only rise: at 0.6, an
				// input of 0.3 keeps 0.6 and an input of 1.4 becomes 1.
				friedLevel = Mathf.Clamp(Mathf.Clamp01(cookedLevel),friedLevel, 1.0f);
				ChangeMaterialBlend("_Fried",friedLevel);
			}
			else if ( currentFinalScene is SoupFinalUtensil  )
			{
				this.cookedLevel = Mathf.Clamp01(cookedLevel);
				ChangeMaterialBlend ("_Cooked", this.cookedLevel);
			} 
		}
		else if (currentUsedUtensil != null)
		{
			if ( currentUsedUtensil is FryingPanUtensil || 
				currentUsedUtensil is OvenUtensil 
				)
			{
				friedLevel = Mathf.Clamp(Mathf.Clamp01(cookedLevel),friedLevel, 1.0f);
				ChangeMaterialBlend("_Fried",friedLevel);
			}
			else
			{
				this.cookedLevel = Mathf.Clamp01(cookedLevel);
				ChangeMaterialBlend ("_Cooked", this.cookedLevel);
			} 
		}
	}
	
	public override float GetCookedLevel ()
	{
		float toReturn = 0f;
		if (cookingScene == null)
			cookingScene = UnityObjectHelper.FindObjectByType<CookingScene>();
			
		if (cookingScene != null )
		{
			currentFinalScene = cookingScene.GetFinalSceneInUse();
			currentUsedUtensil = cookingScene.GetUtensilInUse();	
		}	
		else 
		{
			currentUsedUtensil = UnityObjectHelper.FindObjectByType<FryingPanUtensil>();	
		}
		if (currentFinalScene != null )
		{
			if ( currentFinalScene is WokFinalUtensil ) 
			{
				toReturn = friedLevel;
			}
			else if ( currentFinalScene is SoupFinalUtensil  )
			{
				toReturn = cookedLevel;
			} 
		}
		else if (currentUsedUtensil != null)
		{
			
			// The utensils of SetCookedLevel, so a level is read back as the kind it was written.
			if ( currentUsedUtensil is FryingPanUtensil || currentUsedUtensil is OvenUtensil)
			{
				toReturn = friedLevel;
			}
			else
			{
				toReturn = cookedLevel;
			} 
		}
		return toReturn;
	}
	
	private void ChangeMaterialBlend(string blendName, float blend)
	{
		foreach (Renderer renderer in renderers) 
		{
			if (renderer != null)
				renderer.material.SetFloat(blendName, blend);
		}
	}
}
