/*
 * Static helpers that move a MixtureIngredient into a cooking step (mixer, cutting board, pan,
 * plate, pot, oven) by adjusting its root object and then handing per-piece work to its
 * mixtureStateModel. The preparation methods detach the ingredient from its parent, apply that
 * step's size from the model where one exists, and disable dragging and/or the root collider
 * before calling the model. The other methods only forward to the model. They parallel the
 * ingredient-level methods of StandardBehaviorInUtensil and StandardBehaviorInFinalUtensil, with
 * the model in place of direct renderer and rigidbody handling.
 */
using UnityEngine;
public class MixtureBehaviorInUtensil
{
  public static void PrepareMixIngredient(MixtureIngredient ingredient)
  {
    // Detaching first means localScale is set with no parent, so sizeInMixer becomes the object's
    // actual size whatever its previous parent was.
    ingredient.transform.parent = null;
    ingredient.transform.localScale = ingredient.mixtureStateModel.sizeInMixer;
    // Dragging is turned off so the ingredient can no longer be picked up once it is in the mixer.
    ingredient.GetComponent<Drag3d>().enabled = false;
    ingredient.mixtureStateModel.PrepareMixIngredient();
  }

  public static void StopPhysicForMixIngredient(MixtureIngredient ingredient)
  {
    ingredient.mixtureStateModel.StopPhysicForMixIngredient();
  }

  public static void PrepareIngredientForTheBoard(MixtureIngredient ingredient)
  {
    ingredient.transform.parent = null;
    ingredient.transform.localScale = ingredient.mixtureStateModel.sizeInCuttingBoard;
    ingredient.GetComponent<Drag3d>().enabled = false;
    // Unlike PrepareMixIngredient, this also disables the root collider.
    ingredient.collider.enabled = false;
    ingredient.mixtureStateModel.PrepareIngredientForTheBoard();
  }

  public static void PrepareSliceableIngredient(MixtureIngredient ingredient)
  {
    ingredient.mixtureStateModel.PrepareSliceableIngredient();
  }

  public static void PrepareFriedIngredient(MixtureIngredient ingredient)
  {
    // Components are reset before the transform is changed, in the same order as
    // StandardBehaviorInUtensil.PrepareForFry.
    ingredient.ResetIngredientComponents();
    ingredient.transform.GetComponent<Drag3d>().enabled = false;
    ingredient.collider.enabled = false;
    ingredient.transform.parent = null;
    ingredient.transform.localScale = ingredient.mixtureStateModel.sizeInPan;
    ingredient.mixtureStateModel.PrepareFriedIngredient();
  }

  public static void PrepareIngredientInPlate(MixtureIngredient ingredient, FitInSpace fitInSpace)
  {
    ingredient.ResetIngredientComponents();
    ingredient.transform.GetComponent<Drag3d>().enabled = false;
    ingredient.collider.enabled = false;
    ingredient.transform.parent = null;
    // Unlike the other preparations, no localScale is set before the model call here.
    ingredient.mixtureStateModel.PrepareIngredientInPlate();
  }

  public static void SetParentPositionOnly(MixtureIngredient ingredient, Vector3 newPosition)
  {
    // Only the offset is handed to the model: moving from (0,0,0) to (1,2,0) passes a delta of
    // (1,2,0).
    Vector3 oldPosition = ingredient.transform.position;
    ingredient.transform.position = newPosition;
    Vector3 delta = newPosition - oldPosition;
    ingredient.mixtureStateModel.SetParentPositionOnly(delta);
  }

  public static void PrepareBoiledIngredient(MixtureIngredient ingredient)
  {
    ingredient.transform.parent = null;
    // sizeInPot applies for boiling; dragging stays enabled here, unlike the mixer, board, pan and
    // oven preparations.
    ingredient.transform.localScale = ingredient.mixtureStateModel.sizeInPot;
    ingredient.collider.enabled = false;
    ingredient.mixtureStateModel.PrepareBoiledIngredient();
  }

  public static void ResetIngredientPhysicInPot(MixtureIngredient ingredient)
  {
    ingredient.mixtureStateModel.ResetIngredientPhysicInPot();
  }

  public static void ActivateBoilingPhysic(MixtureIngredient ingredient)
  {
    ingredient.mixtureStateModel.ActivateBoilingPhysic();
  }

  public static void DectivateBoilingPhysic(MixtureIngredient ingredient)
  {
    ingredient.mixtureStateModel.DeactivateBoilingPhysic();
  }

  public static void UpdateBoilingMove(MixtureIngredient ingredient, float boilingMagnitude)
  {
    ingredient.mixtureStateModel.UpdateBoilingMove(boilingMagnitude);
  }

  public static void LimitBoilingMoves(MixtureIngredient ingredient, float limitY)
  {
    ingredient.mixtureStateModel.LimitBoilingMoves(limitY);
  }

  public static void PrepareBakeIngredient(MixtureIngredient ingredient)
  {
    ingredient.transform.parent = null;
    ingredient.transform.localScale = ingredient.mixtureStateModel.sizeInOven;
    ingredient.GetComponent<Drag3d>().enabled = false;
    ingredient.GetComponent<Collider>().enabled = false;
    ingredient.mixtureStateModel.PrepareBakeIngredient();
  }
}
