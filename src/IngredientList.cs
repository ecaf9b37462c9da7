/*
 * Fills a horizontal fridge row from ingredientPrefabList. Each prefab is instantiated under the
 * contentcontainer child in its fridge model and size, and the child's BoxCollider is widened to
 * fit them all. The ingredients are then placed right to left and made draggable. World
 * bounding-box sizes are divided by width, the product of this object's and the child's x scale,
 * to turn them into the child's local units. Start sizes the collider before placing, since the
 * positions use colliderSize.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 运用了containerControl脚本中对Container滑动的控制
/// 
/// 食材按顺序排列
/// /// </summary>
public class IngredientList : MonoBehaviour
{
    /// <summary>
    /// List order is layout order, so the first prefab sits at the right end.
    /// </summary>
    public List<GameObject> ingredientPrefabList = new List<GameObject>();

    private Vector3 colliderSize;
    /// <summary>
    /// World-space gap between neighbours, converted to local units by dividing by width.
    /// </summary>
    public float ingredientDistance;
    //投影量的调整
    public float adjustZ;
    //后移量的调整
    public float adjustY;

    private List<IngredientBase> ingredients;
    /// <summary>
    /// Extra local width added to the collider. Half of it remains as a margin at each end of the
    /// row, measured from local x = 0.
    /// </summary>
    private float interspace = 0.3f;
    /// <summary>
    /// 初始化变量 and 添加组件
    /// </summary>
    void Start()
    {
        ingredients = new List<IngredientBase>();
        CalculateAndSetContainerSize();
        PutIngredient();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Example: width 2, two ingredients 0.4 and 0.6 wide, ingredientDistance 0.2. Each adds size/2
    /// plus 0.1: 0.3 + 0.4 = 0.7, minus one trailing gap gives 0.6, and the collider x becomes 0.6
    /// + 0.3 = 0.9.
    /// </summary>
    private void CalculateAndSetContainerSize()
    {
        Camera the3DCamera = UnityObjectHelper.FindObjectByType<FridgeScene>().GetIngredientCamera();
        int listLength = ingredientPrefabList.Count;

        float width = this.transform.localScale.x * this.transform.FindChild("contentcontainer").localScale.x;

        float height = this.transform.localScale.y * this.transform.FindChild("contentcontainer").localScale.y;
        float totalLength = 0;
        foreach (GameObject prefab in ingredientPrefabList)
        {
            //获取食材预设体信息 添加组件等步骤
            GameObject instance = (GameObject)Instantiate(prefab);
            instance.transform.parent = this.transform.FindChild("contentcontainer");

            IngredientBase ingredientBase = instance.transform.GetComponent<IngredientBase>();

            ingredientBase.SwitchToInFridgeModel();

            instance.transform.GetComponentInChildren<Renderer>().transform.localScale = ingredientBase.sizeInFridge;

            //解决穿透问题
            if (instance.transform.GetComponentInChildren<Renderer>().collider != null)
            {
                instance.transform.GetComponentInChildren<Renderer>().collider.enabled = false;
            }
            
            ingredients.Add(ingredientBase);

            float ingSize = instance.transform.GetComponent<IngredientBase>().IngredientWorldBoundingBox().size.x;
            totalLength = totalLength + ingSize / width + ingredientDistance / width;
        }

        // Removes the gap counted after the last ingredient.
        totalLength -= ingredientDistance / width;

        // Only the x size changes; y and z keep the collider's values.
        colliderSize = transform.FindChild("contentcontainer").GetComponent<BoxCollider>().size;
        colliderSize.x = totalLength + interspace;
        transform.FindChild("contentcontainer").GetComponent<BoxCollider>().size = colliderSize;
    }

    private void PutIngredient()
    {
        for (int i = 0; i < ingredients.Count; ++i)
        {
            // Components are reset before the ingredient is positioned and made draggable.
            ingredients[i].ResetIngredientComponents();

            if (i == 0)
            {
                PutTheFirstIngredient(ingredients[i]);
            }
            else
            {
                PutOtherIngredient(ingredients[i], ingredients[i - 1]);
            }

            AddComponents(ingredients[i]);
        }
    }

    private void PutTheFirstIngredient(IngredientBase ingredient)
    {
        float width = this.transform.localScale.x * this.transform.FindChild("contentcontainer").localScale.x;

        float height = this.transform.localScale.y * this.transform.FindChild("contentcontainer").localScale.y;

        Vector3 ingredientPosition = Vector3.zero;
        // Puts the right edge at colliderSize.x/2 - interspace/2. With the example, 0.45 - 0.1 -
        // 0.15 = 0.2.
        ingredientPosition.x = colliderSize.x / 2 - ingredient.IngredientWorldBoundingBox().size.x / 2 / width - interspace/2;
        // Depth comes from the collider's y size plus half the ingredient's height in local units,
        // minus adjustZ.
        ingredientPosition.z = colliderSize.y / 2 + ingredient.IngredientWorldBoundingBox().size.y / 2 / height - this.adjustZ;
        ingredientPosition.y = -this.adjustY;
        ingredient.gameObject.transform.localPosition = ingredientPosition;
    }

    private void PutOtherIngredient(IngredientBase ingredient, IngredientBase previousIngredient)
    {
        float width = this.transform.localScale.x * this.transform.FindChild("contentcontainer").localScale.x;

        float height = this.transform.localScale.y * this.transform.FindChild("contentcontainer").localScale.y;
        Vector3 ingredientPosition = previousIngredient.transform.localPosition;

        // Steps left by half the previous width, the gap and half this width. With the example,
        // 0.2 - 0.1 - 0.1 - 0.15 = -0.15, leaving the left edge at -0.3, 0.15 inside the
        // collider's -0.45.
        ingredientPosition.x = ingredientPosition.x - previousIngredient.IngredientWorldBoundingBox().size.x / 2 / width - ingredientDistance / width - ingredient.IngredientWorldBoundingBox().size.x / 2 / width;
        ingredientPosition.z = colliderSize.y / 2 + ingredient.IngredientWorldBoundingBox().size.y / 2 / height - this.adjustZ;
        ingredientPosition.y = -this.adjustY;
        ingredient.gameObject.transform.localPosition = ingredientPosition;
    }

    private void AddComponents(IngredientBase ingredient)
    {
        Camera the3DCamera = UnityObjectHelper.FindObjectByType<FridgeScene>().GetIngredientCamera();

        ingredient.gameObject.GetComponent<Drag3d>().enabled = true;
        // Dragging uses the same camera as the SwipeContainer on this object, with the Drag3d
        // normal set to +Z.
        ingredient.gameObject.GetComponent<Drag3d>().overrideCamera = this.transform.GetComponent<SwipeContainer>().overrideCamera;
        ingredient.gameObject.GetComponent<Drag3d>().normal = new Vector3(0, 0, 1);

        // A kinematic Rigidbody without gravity is never moved by physics while its transform is
        // set directly.
        Rigidbody controlerRigidbody = ingredient.gameObject.AddComponent<Rigidbody>();
        controlerRigidbody.useGravity = false;
        controlerRigidbody.velocity = Vector3.zero;
        controlerRigidbody.isKinematic = true;
    }
}
