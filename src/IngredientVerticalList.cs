/*
 * Instantiates each prefab and places the ingredients one per SlotInFridge child, in order. Each
 * is lifted so it rests on its slot, set to its fridge model and size, given an
 * IngredientInFridge, and has its Drag3d configured with the camera from PagedSwipeContainer.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 竖向食材列表
/// </summary>
public class IngredientVerticalList : MonoBehaviour
{
    public List<GameObject> ingredientPrefabList = new List<GameObject>();
    private List<IngredientBase> ingredients = new List<IngredientBase>();

    void Start()
    {
        InitializeIngredients();
        PutIngredientsInFridge();
        SetIngredientsState();
        recordIngredientSlotInFridge();
    }

    void Update()
    {
    }

    /// <summary>
    /// 初始化食材
    /// </summary>
    private void InitializeIngredients()
    {
        foreach (GameObject prefab in ingredientPrefabList)
        {
            GameObject instance = (GameObject)Instantiate(prefab);
            ingredients.Add(instance.GetComponent<IngredientBase>());
        }
    }

    /// <summary>
    /// 获取孩子节点上的状态 将食材放置在槽内
    /// </summary>
    private void PutIngredientsInFridge()
    {
        SlotInFridge[] slots = GetComponentsInChildren<SlotInFridge>();
        int ingredientsCount = 0;

        foreach (SlotInFridge slot in slots)
        {
            // Extra slots stay empty. Extra ingredients stay unparented where they were
            // instantiated, but still receive the setup below.
            if (ingredientsCount < ingredientPrefabList.Count)
            {
                ingredients[ingredientsCount].transform.parent = slot.transform;
                // The fridge model and size come first, so that the height below is theirs.
                ingredients[ingredientsCount].SwitchToInFridgeModel();
                ingredients[ingredientsCount].transform.localScale = ingredients[ingredientsCount].sizeInFridge;

                Vector3 tempPosition = Vector3.zero;
                // Raising by half the bounding-box height puts the ingredient's bottom on the slot
                // origin.
                tempPosition.y += ingredients[ingredientsCount].IngredientWorldBoundingBox().extents.y;
                ingredients[ingredientsCount].transform.localPosition = tempPosition;

                ingredientsCount++;
            }
            else
                break;
        }
    }

    /// <summary>
    /// 设置食材的状态
    /// </summary>
    private void SetIngredientsState()
    {
        foreach (IngredientBase ingredient in ingredients)
        {
            ingredient.SwitchToInFridgeModel();
            ingredient.transform.localScale = ingredient.sizeInFridge;

            // The added IngredientInFridge subscribes in its Start, so each prefab must carry
            // Drag3d and UnityInputDetectorBehaviour.
            ingredient.gameObject.AddComponent<IngredientInFridge>();

            ingredient.gameObject.GetComponent<Drag3d>().enabled = true;

            ingredient.gameObject.GetComponent<Drag3d>().overrideCamera = this.GetComponent<PagedSwipeContainer>().GetCameraToUse();

            ingredient.gameObject.GetComponent<Drag3d>().normal = new Vector3(0, 0, 1);
        }
    }

    private void recordIngredientSlotInFridge()
    {
        foreach (IngredientBase ingredient in ingredients)
        {
        }
    }

    /// <summary>
    /// 实现第一页和最后一页同时滚动
    /// </summary>
    /// <param name="ingredient"></param>
    public void SyncFirstAndLastPage(IngredientBase ingredient)
    {
        // If the ingredient is one of the first three, the one 24 positions later is deactivated;
        // for example, index 1 hides index 25. A match needs at least 27 entries.
        for (int i = 0; i < 3; i++)
        {
            if (ingredient == ingredients[i])
            {
                ingredients[i + 24].gameObject.SetActive(false);
            }
        }
    }




}
