/*
 * Shows a tk2d label for an ingredient over a utensil or a given world point, drawn by the label
 * manager's camera. InitializeLabel looks up three named sprite children, derives sprite names
 * from the ingredient type, and places the label by projecting the point through the main camera
 * into viewport space and back out through the label camera. Labels start hidden, and the manager
 * then calls ShowCross and ShowIcon. OnDragEnd tweens the label back to its stored position unless
 * AvoidMoveBack was called.
 */
using UnityEngine;
using System.Collections;

public class IngredientLabel : MonoBehaviour
{
    IngredientBase ingredient;
    Utensil utensil;

    tk2dSprite labelSprite;
    tk2dSprite noteSprite;
    tk2dSprite crossSprite;

    Vector3 ingredientLabelPosition;
    string ingredientName;
    string piece;
    Camera mainCamera;
    Camera labelCamera;

    bool canMoveBack = true;

    void Start()
    {

    }
    public void InitializeLabel(IngredientBase ingredient, Utensil utensil)
    {
        // The ingredient must be set before SetHighLight, which reads its processing flags.
        this.ingredient = ingredient;

        mainCamera = Camera.main;
        labelCamera = UnityObjectHelper.FindObjectByType<IngredientLabelManager>().GetComponentInChildren<Camera>();

        labelSprite = transform.FindChild("LabelSprite").GetComponent<tk2dSprite>();
        noteSprite = transform.FindChild("NoteSprite").GetComponent<tk2dSprite>();
        crossSprite = transform.FindChild("CrossSprite").GetComponent<tk2dSprite>();

        crossSprite.renderer.enabled = false;

        // The lowercased enum name is the prefix of every sprite name looked up in SetHighLight.
        ingredientName = ingredient.ingredientType.ToString().ToLower();

        SetHighLight(false);
        SetUtensilToLabel(utensil);
        SetIconPosition(utensil);

        HideIcon();
    }
    public void InitializeLabel(IngredientBase ingredient, Vector3 finalPosition)
    {
        this.ingredient = ingredient;

        mainCamera = Camera.main;
        labelCamera = UnityObjectHelper.FindObjectByType<IngredientLabelManager>().GetComponentInChildren<Camera>();

        labelSprite = transform.FindChild("LabelSprite").GetComponent<tk2dSprite>();
        noteSprite = transform.FindChild("NoteSprite").GetComponent<tk2dSprite>();
        crossSprite = transform.FindChild("CrossSprite").GetComponent<tk2dSprite>();

        crossSprite.renderer.enabled = false;

        ingredientName = ingredient.ingredientType.ToString().ToLower();

        SetHighLight(false);

        SetIconPosition(finalPosition);

        HideIcon();
    }

    public void ShowCross()
    {
        Debug.Log("ingredient label: cross!");
        crossSprite.renderer.enabled = true;
    }
    public void HideCross()
    {
        Debug.Log("ingredient label: no cross!");
        crossSprite.renderer.enabled = false;
    }

    public void SetUtensilToLabel(Utensil utensil)
    {
        this.utensil = utensil;
    }

    public void ShowIcon()
    {
        labelSprite.renderer.enabled = true;
        noteSprite.renderer.enabled = true;
        // Re-selects the sprite, so a processing change since InitializeLabel, for example after
        // UpdateIngredient, shows in the icon.
        SetHighLight(false);
    }

    public void HideIcon()
    {
        labelSprite.renderer.enabled = false;
        noteSprite.renderer.enabled = false;
    }

    /// <summary>
    /// The sprite name is the type name, then piece when the ingredient is cut, grated or mixed,
    /// then label; e.g. a cut ingredient whose type prints as Lemon uses lemonpiecelabel.
    /// </summary>
    public void SetHighLight(bool isHighLight)
    {
		if(ingredient.IsCut() || ingredient.IsGratted() || ingredient.IsMixed()) {
			piece = "piece";
		} else {
			piece = string.Empty;
		}
        if (isHighLight)
        {    
            labelSprite.spriteId = labelSprite.GetSpriteIdByName(ingredientName + piece + "label");
        }
        else
        {
            labelSprite.spriteId = labelSprite.GetSpriteIdByName(ingredientName + piece + "label");
        }
    }


    #region animation

    void OnDragStart()
    {
        // Cancels any move-back tween so the label does not fight the drag.
        iTween.Stop(gameObject);
    }

    void OnDragEnd()
    {
        // Once AvoidMoveBack has run, this stays false and the label remains where it was dropped.
        if (canMoveBack)
        {
            Hashtable hashMoveBack = new Hashtable()
            {
                {"name", "LabelMoveBack"},
                {"position", ingredientLabelPosition},
                {"time", 1.0f}
            };
            iTween.MoveTo(gameObject, ingredientLabelPosition, 1.0f);
        }

    }

    #endregion
    public void AvoidMoveBack()
    {
        canMoveBack = false;
    }

    public IngredientBase GetIngredient()
    {
        return ingredient;
    }
	
	public Utensil GetUtensil () {
		return utensil;
	}

    public void SetIconPosition(Utensil utensil)
    {
        // Viewport x and y run 0..1 and z is the distance from the main camera;
        // ViewportToWorldPoint reuses that distance from the label camera, e.g. a point at screen
        // center 5 units away lands at the label camera's center, 5 units ahead.
        Vector3 viewPosition = mainCamera.WorldToViewportPoint(utensil.GetIngredientLabelPosition());

        ingredientLabelPosition = labelCamera.ViewportToWorldPoint(viewPosition);
        transform.position = ingredientLabelPosition;
    }

    private void SetIconPosition(Vector3 finalPosition)
    {
        Vector3 viewPosition = mainCamera.WorldToViewportPoint(finalPosition);

        ingredientLabelPosition = labelCamera.ViewportToWorldPoint(viewPosition);
        transform.position = ingredientLabelPosition;
    }
    public void UpdateIngredient(IngredientBase ingredinet)
    {
        ingredient = ingredinet;
    }

	void Update()
	{
	}
}
