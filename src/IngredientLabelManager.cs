/*
 * Keeps at most one label on screen, shown only when the dragged ingredient is refused by the
 * utensil or final utensil it is over. InitializeIngredientLabelManager must run first: it
 * subscribes to the cooking scene's ingredient listener and enables the child label camera. Each
 * collider-enter event records the ingredient and target, destroys the current label and, when the
 * ingredient is not allowed, instantiates the prefab under this object with a cross. Leaving the
 * collider or ending the drag destroys the label.
 */
using UnityEngine;
using System.Collections.Generic;

public class IngredientLabelManager : MonoBehaviour
{
    public IngredientLabel labelPrefab;
    GameObject chosenIngredientLabelPrefab;
    IngredientLabel chosenIngredientLabel;
    IngredientBase chosenIngredient;
    Utensil chosenUtensil;
    bool isFinalUtensil;
    Vector3 finalPosition;
    List<IngredientLabel> ingredientLabelList = new List<IngredientLabel>();

    bool canIngredientRelease = false;
    bool canLabelRelease = false;
    void Start()
    {
    }

    void Update()
    {

    }

    public void InitializeIngredientLabelManager()
    {
        IngredientListenerInCookingScene ingredientListenerInCookingScene = CookingSceneObjectHelper.GetInstance().GetIngredientListenerInCookingScene();
        ingredientListenerInCookingScene.OnIngredientOnUtensilCollider += OnIngredientOnUtensilCollider;
        ingredientListenerInCookingScene.OnIngredientDragEnd += OnIngredientDragEnd;
        ingredientListenerInCookingScene.OnIngredientOnFinalUtensilCollider += OnIngredientOnFinalSceneCollider;
        ingredientListenerInCookingScene.OnIngredientOutOfCollider += OnIngredientOutOfCollider;
        GetComponentInChildren<Camera>().enabled = true;
    }

    /// <summary>
    /// The target is recorded before any label is built, because InitializeLabel reads
    /// chosenIngredient, chosenUtensil and isFinalUtensil.
    /// </summary>
    void OnIngredientOnUtensilCollider(IngredientBase ingredient, Utensil utensil, bool isIngredientAllowedToUse)
    {
        chosenIngredient = ingredient;
        chosenUtensil = utensil;
        this.canIngredientRelease = isIngredientAllowedToUse;
        {
            isFinalUtensil = false;
            DestroyLabelPrefab();
            if (!canIngredientRelease)
                InstantiateLabel();
        }
    }

    void OnIngredientOnFinalSceneCollider(IngredientBase ingredient, FinalUtensil utensil, bool isIngredientAllowedToUse)
    {
        chosenIngredient = ingredient;
        canIngredientRelease = isIngredientAllowedToUse;
        // Final utensils place the label at a world point read now; isFinalUtensil makes
        // InitializeLabel use the position overload.
        finalPosition = utensil.GetIngredientLabelPosition();
        isFinalUtensil = true;
        {
            DestroyLabelPrefab();
            if (!canIngredientRelease)
                InstantiateLabel();
        }
    }


    /// <summary>
    /// No label is created when a label in ingredientLabelList already refers to this ingredient.
    /// </summary>
    void InstantiateLabel()
    {
        if (!IsInIngredientList(chosenIngredient))
        {
            if (chosenIngredientLabelPrefab != null)
            {
                Destroy(chosenIngredientLabelPrefab);
            }
            chosenIngredientLabelPrefab = Instantiate(labelPrefab.gameObject) as GameObject;
            chosenIngredientLabelPrefab.transform.parent = gameObject.transform;
            InitializeLabel();
        }
    }

    void InitializeLabel()
    {
        if (isFinalUtensil)
            chosenIngredientLabelPrefab.GetComponent<IngredientLabel>().InitializeLabel(chosenIngredient, finalPosition);
        else
            chosenIngredientLabelPrefab.GetComponent<IngredientLabel>().InitializeLabel(chosenIngredient, chosenUtensil);
        // Reached through InstantiateLabel only for refused ingredients, so the cross is shown
        // every time.
        if (!canIngredientRelease)
        {
            chosenIngredientLabelPrefab.GetComponent<IngredientLabel>().ShowCross();
        }
        chosenIngredientLabelPrefab.GetComponent<IngredientLabel>().ShowIcon();
    }

    void OnIngredientOutOfCollider()
    {
        DestroyLabelPrefab();
    }

    void OnIngredientDragEnd()
    {
        DestroyLabelPrefab();
        // Cleared so the next label uses utensil placement until a final-utensil event sets it
        // again.
        isFinalUtensil = false;
    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame; the field is not cleared, but Unity's
    /// null comparison reports it as null once the object is destroyed.
    /// </summary>
    void DestroyLabelPrefab()
    {
        if (chosenIngredientLabelPrefab != null)
        {
            Destroy(chosenIngredientLabelPrefab);
        }
    }

    bool IsInIngredientList(IngredientBase ingredient)
    {
        if (ingredientLabelList != null)
        {
            for (int i = 0; i < ingredientLabelList.Count; i++)
            {
                if (ingredientLabelList[i].GetIngredient() == ingredient)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
