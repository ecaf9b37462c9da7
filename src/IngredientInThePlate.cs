/*
 * Empty marker component that IngredientBase finds by type to place the model and keeps during
 * resets.
 */
using UnityEngine;

public class IngredientInThePlate : MonoBehaviour {

}
