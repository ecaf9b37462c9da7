using UnityEngine;

/// <summary>
/// Base of the kitchen utensils (cutting board, frying pan, mixer, oven, boiling pot). The cooking
/// scene hands the ingredient over with SetIngredient and goes to the scene whose type UtensilScene
/// set; the utensil then runs between UtensilStart and UtensilDone.
/// </summary>
public class Utensil : MonoBehaviour
{
	protected IngredientBase ingredientInUse;
	private SceneType utensilSceneType;
	private bool isFree = true;

	public void SetIngredient(IngredientBase anIngredient)
	{
		ingredientInUse = anIngredient;
	}

	public SceneType GetUtensilSceneType()
	{
		return utensilSceneType;
	}

	public void SetUtensilSceneType(SceneType aSceneType)
	{
		utensilSceneType = aSceneType;
	}

	public virtual void UtensilStart()
	{
	}

	public virtual void UtensilDone()
	{
	}

	public virtual Transform GetCameraPoint()
	{
		return transform;
	}

	public virtual Vector3 GetIngredientLabelPosition()
	{
		return transform.position;
	}

	public virtual bool IsFree()
	{
		return isFree;
	}

	public virtual void SetIsFreeTo(bool b)
	{
		isFree = b;
	}

	public virtual void ActivateCollider()
	{
		collider.enabled = true;
	}

	public virtual void DesactivateCollider()
	{
		collider.enabled = false;
	}

	/// <summary>
	/// Shown to an idle player: the utensil moves for a second, then stops by itself.
	/// </summary>
	public virtual void PlayHintAnimation()
	{
		PlayUtensilAnimation();
		Invoke("StopUtensilAnimation", 1f);
	}

	public virtual void PlayUtensilAnimation()
	{
	}

	public virtual void StopUtensilAnimation()
	{
	}
}
