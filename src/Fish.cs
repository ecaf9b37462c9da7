/*
 * Declares fish as a meat-type ingredient, inheriting all behaviour unchanged.
 */
using UnityEngine;

public class Fish : MeatTypeIngredient {

}
