using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The dish being made (soup, wok, sushi...): the last one awoken is the instance. It keeps the
/// ingredients put in it and the condiments poured on it, which decide how the animal likes it
/// and reacts, and in the eating scene it flies to the table, is dragged to the animal, and once
/// eaten or refused to the dish tray or the recycle bin.
/// </summary>
public class DishBase : MonoBehaviour
{
	public delegate void DishHandler();
	public event DishHandler OnTooMuchPepperInDish;
	public event DishHandler OnTooMuchCondimentInDish;

	/// <summary>
	/// Amount of one kind of condiment (see ICondiment.reactionAmount) past which it is too much.
	/// </summary>
	public float tooMuchCondimentAmount = 1f;

	private static DishBase instance;
	private List<IngredientBase> ingredients = new List<IngredientBase>();
	private Dictionary<EatingReactionType, float> condimentAmounts = new Dictionary<EatingReactionType, float>();
	private bool finished;
	private bool dirty;
	private Vector3 positionOnTable;

	public static DishBase GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public void AddIngredientToList(IngredientBase ingredient)
	{
		ingredients.Add(ingredient);
	}

	public List<IngredientBase> GetIngredientList()
	{
		return ingredients;
	}

	public void ListenToCondiments(ICondiment[] condiments)
	{
		foreach (ICondiment condiment in condiments)
		{
			condiment.OnCondimentInDish += OnCondimentInDish;
		}
	}

	/// <summary>
	/// Pepper (the sneeze condiment) past the limit makes the cook sneeze; any other condiment
	/// past it makes him say no.
	/// </summary>
	private void OnCondimentInDish(ICondiment condiment)
	{
		float amount = GetCondimentAmount(condiment.eatingReactionType) + condiment.reactionAmount;
		condimentAmounts[condiment.eatingReactionType] = amount;
		if (amount <= tooMuchCondimentAmount)
		{
			return;
		}
		if (condiment.eatingReactionType == EatingReactionType.sneeze)
		{
			if (OnTooMuchPepperInDish != null) OnTooMuchPepperInDish();
		}
		else if (OnTooMuchCondimentInDish != null)
		{
			OnTooMuchCondimentInDish();
		}
	}

	private float GetCondimentAmount(EatingReactionType type)
	{
		float amount;
		condimentAmounts.TryGetValue(type, out amount);
		return amount;
	}

	/// <summary>
	/// Each kind of condiment adds its amount up to the limit and takes away what is past it:
	/// with a limit of 1, 0.6 gives 0.6 and 1.5 gives 0.5.
	/// </summary>
	public float GetDishCondimentsValue()
	{
		float value = 0f;
		foreach (float amount in condimentAmounts.Values)
		{
			value += amount <= tooMuchCondimentAmount ? amount : 2 * tooMuchCondimentAmount - amount;
		}
		return value;
	}

	/// <summary>
	/// Too much pepper makes the animal sneeze, too much of a hot condiment makes it hot; pepper
	/// wins when both are too much.
	/// </summary>
	public EatingReactionType GetAnimalEatingReaction()
	{
		if (GetCondimentAmount(EatingReactionType.sneeze) > tooMuchCondimentAmount)
		{
			return EatingReactionType.sneeze;
		}
		if (GetCondimentAmount(EatingReactionType.hot) > tooMuchCondimentAmount)
		{
			return EatingReactionType.hot;
		}
		return EatingReactionType.none;
	}

	public void FinishDish()
	{
		finished = true;
	}

	public bool IsDishFinished()
	{
		return finished;
	}

	/// <summary>
	/// An eaten dish is dirty: the animal does not eat it again, and it can go to the dish tray.
	/// </summary>
	public bool IsDirty()
	{
		return dirty;
	}

	public void EatenByAnimal()
	{
		dirty = true;
		foreach (IngredientBase ingredient in ingredients)
		{
			if (ingredient != null)
			{
				ingredient.gameObject.SetActive(false);
			}
		}
	}

	public void AllPiecesEatenByAnimal()
	{
		dirty = true;
	}

	public void AnimalRefuseToEat()
	{
		EatingSceneObjectHelper.GetInstance().recycleBin.ComeOut();
	}

	public void OnTrayBinAppeared()
	{
		EnableCollider();
		GetComponent<Drag3d>().enabled = true;
	}

	public void EnableCollider()
	{
		collider.enabled = true;
	}

	public void DisableCollider()
	{
		collider.enabled = false;
	}

	public void DisableDrag()
	{
		GetComponent<Drag3d>().enabled = false;
	}

	public void ShakeDish()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", positionOnTable + Vector3.up * 0.2f, "time", 0.15f,
			"oncomplete", "GoBackToTable"));
	}

	/// <summary>
	/// The panda lets the dish go: it flies to the table and the animal sees it.
	/// </summary>
	public void FlyToTable()
	{
		EatingSceneObjectHelper helper = EatingSceneObjectHelper.GetInstance();
		transform.parent = null;
		positionOnTable = helper.tablePosition.position;
		iTween.MoveTo(gameObject, iTween.Hash("position", positionOnTable, "time", 1f,
			"easetype", iTween.EaseType.easeOutCubic, "oncomplete", "OnDishOnTable"));
	}

	private void OnDishOnTable()
	{
		EatingSceneObjectHelper.GetInstance().flyToTableSound.Play();
		SetDragPlane();
		GetComponent<Drag3d>().enabled = true;
		AnimalManager.GetAnimal().SeeDish(this);
	}

	public void GoBackToTable()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", positionOnTable, "time", 0.5f,
			"easetype", iTween.EaseType.easeOutCubic));
	}

	/// <summary>
	/// The dish is dragged on the plane of the eating scene's first drag collider.
	/// </summary>
	public virtual void SetDragPlane()
	{
		Transform dragSurface = EatingSceneObjectHelper.GetInstance().dishDragColliders[0].transform;
		Drag3d drag = GetComponent<Drag3d>();
		drag.SetPlane(dragSurface.up, dragSurface.position);
		drag.OnDragStart -= OnDishDragStart;
		drag.OnDragStart += OnDishDragStart;
		drag.OnDrag -= OnDishDrag;
		drag.OnDrag += OnDishDrag;
		drag.OnDragEnd -= OnDishDragEnd;
		drag.OnDragEnd += OnDishDragEnd;
		EnableCollider();
	}

	private void OnDishDragStart(Drag3d drag)
	{
		if (!dirty)
		{
			AnimalManager.GetAnimal().OnDishDragStart();
		}
	}

	private void OnDishDrag(Drag3d drag)
	{
		DishDragLimit dragLimit = UnityObjectHelper.FindObjectByType<DishDragLimit>();
		if (dragLimit != null)
		{
			dragLimit.OnDishDrag(transform);
		}
	}

	/// <summary>
	/// A clean dish is judged by the animal; an eaten one goes into the dish tray and a refused
	/// one into the recycle bin when let go over them, and otherwise back to the table.
	/// </summary>
	private void OnDishDragEnd(Drag3d drag)
	{
		DishDragLimit dragLimit = UnityObjectHelper.FindObjectByType<DishDragLimit>();
		if (dragLimit != null)
		{
			dragLimit.SendMessage("OnDishDragEnd");
		}
		EatingSceneObjectHelper helper = EatingSceneObjectHelper.GetInstance();
		if (dirty && IsOver(helper.dishTray.collider))
		{
			helper.dishTray.PutDishInDishTray(this);
		}
		else if (!dirty && IsOver(helper.recycleBin.collider))
		{
			helper.recycleBin.GetDisgustingDish(this);
		}
		else if (dirty)
		{
			GoBackToTable();
		}
		else
		{
			AnimalManager.GetAnimal().OnDishDragEnd();
		}
	}

	private bool IsOver(Collider target)
	{
		return target != null && target.enabled && collider.bounds.Intersects(target.bounds);
	}
}
