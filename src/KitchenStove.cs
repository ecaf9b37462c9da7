using UnityEngine;

/// <summary>
/// The stove under the kitchen utensils. Its collider takes touches in the kitchen overview;
/// CookingScene turns it on while the player may act in the kitchen and off otherwise.
/// </summary>
public class KitchenStove : MonoBehaviour {
}
