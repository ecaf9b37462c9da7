/*
 * An ingredient type that adds nothing to IngredientBase.
 */
using UnityEngine;

public class EggPlant : IngredientBase
{
}
