using UnityEngine;

/// <summary>
/// Marks the point of an ingredient that is held against the grater (IngredientBase.GetGratterTransform).
/// </summary>
public class GratterPoint : MonoBehaviour {
}
