/*
 * Static helpers that switch an IngredientBase's pieces (each child object with a Renderer)
 * between preparation stages: cutting board, slicing, grating, boiling, frying, oven and mixer.
 * Most stage entry methods detach the root and stop dragging. Then, for each piece, they add or
 * remove a Rigidbody, change the collider's trigger state, and attach stage components such as
 * ShatterTool, SliceableBehavior, GrattableBehavior, PhysicDragInPot, CreateBubble or
 * IngredientInMixer. The boiling helpers work on pieces already prepared by PrepareForBoil and
 * rely on their rigidbodies. StopPhysicForMixIngredient removes the mixer bodies again and turns
 * the colliders into triggers.
 */
using System;
using UnityEngine;
public class StandardBehaviorInUtensil
{
  public static void PrepareForTheBoard(IngredientBase ingredient)
  {
    ingredient.transform.parent = null;
    ingredient.GetComponent<Drag3d>().enabled = false;
    ingredient.collider.enabled = false;
    Renderer[] allRenderers = ingredient.GetComponentsInChildren<Renderer>();
    foreach (Renderer rend in allRenderers)
    {
      // AddComponent is called without a check, so this assumes the pieces have no Rigidbody yet.
      rend.gameObject.AddComponent<Rigidbody>();
      rend.rigidbody.velocity = new Vector3(0, 0, 0);
      rend.gameObject.collider.isTrigger = false;
    }
    // With zero slices, only the first renderer found gets constraints, which let its body move
    // vertically but not sideways and stop it from rotating.
    if (ingredient.GetNumberOfSlice() == 0)
    {
      ingredient.GetComponentInChildren<Renderer>().rigidbody.constraints =
      RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ |
      RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
    }
  }

  public static void PrepareForSlice(IngredientBase ingredient)
  {
    ingredient.GetComponent<Drag3d>().enabled = false;
    Renderer[] allRenderers = ingredient.GetComponentsInChildren<Renderer>();
    foreach (Renderer rend in allRenderers)
    {
      rend.gameObject.collider.isTrigger = false;
      rend.gameObject.AddComponent<ShatterTool>();
      rend.gameObject.AddComponent<TargetUvMapper>();
      rend.gameObject.AddComponent<SliceableBehavior>();
      // The mapper is added above so that these GetComponent calls find it; otherwise they would
      // return null.
      rend.GetComponent<TargetUvMapper>().targetStart = new Vector2(.5f, 0);
      rend.GetComponent<TargetUvMapper>().targetSize = new Vector2(.5f, 1);
    }
    if (ingredient.GetNumberOfSlice() == 0)
    {
      // Lifts the constraints set in PrepareForTheBoard so the unsliced piece can move once
      // slicing starts; this relies on that piece already having a Rigidbody.
      ingredient.GetComponentInChildren<Renderer>().rigidbody.constraints = RigidbodyConstraints.None;
    }
  }

  public static void PrepareForGrat(IngredientBase ingredient)
  {
    ingredient.GetComponent<Drag3d>().enabled = false;
    Renderer[] allRenderers = ingredient.GetComponentsInChildren<Renderer>();
    foreach (Renderer rend in allRenderers)
    {
      // Destroy takes effect at the end of the frame. The piece loses its body and collider, so it
      // stays where it is while grated.
      UnityEngine.Object.Destroy(rend.rigidbody);
      rend.collider.enabled = false;
      rend.gameObject.AddComponent<ShatterTool>();
      rend.gameObject.AddComponent<GrattableBehavior>();
      rend.gameObject.AddComponent<TargetUvMapper>();
      rend.GetComponent<TargetUvMapper>().targetStart = new Vector2(.5f, 0);
      rend.GetComponent<TargetUvMapper>().targetSize = new Vector2(.5f, 1);
    }
  }

  public static void PrepareForBoil(IngredientBase ingredient)
  {
    ingredient.transform.parent = null;
    ingredient.collider.enabled = false;
    Renderer[] allRenderers = ingredient.GetComponentsInChildren<Renderer>();
    foreach (Renderer rend in allRenderers)
    {
      rend.gameObject.AddComponent<Rigidbody>();
      rend.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
      rend.rigidbody.velocity = new Vector3(0, 0, 0);
      rend.gameObject.collider.isTrigger = false;
      // Each pot piece gets a drag controller with an upward normal and a maxPower of 1.0, the
      // same settings StandardBehaviorInFinalUtensil.PrepareForSoup uses.
      PhysicDragInPot ctrl = rend.gameObject.AddComponent<PhysicDragInPot>();
      ctrl.normal = new Vector3(0, 1, 0);
      ctrl.maxPower = 1.0f;
    }
  }

  public static void ActivateBoilingPhysic(IngredientBase ingredient)
  {
    Renderer[] allRenderers = ingredient.GetComponentsInChildren<Renderer>();
    foreach (Renderer rend in allRenderers)
    {
      if (rend.rigidbody != null)
      {
        // With gravity off, pieces move only under the forces from UpdateBoilingMove and dragging;
        // DectivateBoilingPhysic turns gravity back on.
        rend.rigidbody.useGravity = false;
      }
    }
  }

  public static void DectivateBoilingPhysic(IngredientBase ingredient)
  {
    Renderer[] allRenderers = ingredient.GetComponentsInChildren<Renderer>();
    foreach (Renderer rend in allRenderers)
    {
      if (rend.rigidbody != null)
      {
        rend.rigidbody.useGravity = true;
      }
    }
  }

  public static void UpdateBoilingMove(IngredientBase ingredient, float boilingMagnitude)
  {
    Renderer[] allRenderers = ingredient.GetComponentsInChildren<Renderer>();
    foreach (Renderer rend in allRenderers)
    {
      PhysicDragInPot ctrl = rend.GetComponent<PhysicDragInPot>();
      // Pieces being dragged get no push. onUnitSphere has length 1, so the force equals
      // boilingMagnitude; for example, 3 gives a force of 3 in a random direction.
      if (ctrl != null && !ctrl.IsDragging())
      {
        Vector3 force = UnityEngine.Random.onUnitSphere;
        rend.rigidbody.AddForce(force * boilingMagnitude);
      }
    }
  }

  public static void LimitBoilingMoves(IngredientBase ingredient, float limitY)
  {
    Renderer[] allRenderers = ingredient.GetComponentsInChildren<Renderer>();
    foreach (Renderer rend in allRenderers)
    {
      // A piece above limitY is snapped down to it and given a small downward force of 0.5.
      if (rend.transform.position.y > limitY)
      {
        rend.transform.position = Vector3Helper.ModifyY(rend.transform.position, limitY);
        rend.rigidbody.AddForce(new Vector3(0, -1, 0) * .5f);
      }
    }
  }

  public static void PrepareForFry(IngredientBase ingredient)
  {
    ingredient.ResetIngredientComponents();
    ingredient.transform.GetComponent<Drag3d>().enabled = false;
    ingredient.collider.enabled = false;
    ingredient.transform.parent = null;
    Renderer[] allRenderers = ingredient.GetComponentsInChildren<Renderer>();
    foreach (Renderer rend in allRenderers)
    {
      rend.gameObject.collider.isTrigger = false;
      CreateBubble cb = rend.gameObject.AddComponent<CreateBubble>();
      cb.GenerateBubbles();
      // Frying reuses any existing body and clears its velocity, so pieces do not carry earlier
      // motion into the pan.
      Rigidbody rigid = rend.rigidbody;
      if (rigid == null)
      {
        rigid = rend.gameObject.AddComponent<Rigidbody>();
      }
      rigid.useGravity = true;
      rigid.velocity = Vector3.zero;
    }
  }

  public static void PrepareForBake(IngredientBase ingredient)
  {
    ingredient.transform.parent = null;
    ingredient.GetComponent<Drag3d>().enabled = false;
    // The root collider is switched off, while each piece's collider is forced on and made solid
    // so the pieces collide on their own.
    ingredient.GetComponent<Collider>().enabled = false;
    Renderer[] allRenderers = ingredient.transform.GetComponentsInChildren<Renderer>();
    foreach (Renderer rend in allRenderers)
    {
      rend.gameObject.AddComponent<Rigidbody>();
      rend.rigidbody.velocity = new Vector3(0, 0, 0);
      rend.gameObject.collider.enabled = true;
      rend.gameObject.collider.isTrigger = false;
    }
  }

  public static void PrepareForMix(IngredientBase ingredient)
  {
    ingredient.transform.parent = null;
    ingredient.GetComponent<Drag3d>().enabled = false;
    Renderer[] allRenderers = ingredient.GetComponentsInChildren<Renderer>();
    foreach (Renderer rend in allRenderers)
    {
      rend.gameObject.AddComponent<Rigidbody>();
      rend.rigidbody.velocity = new Vector3(0, 0, 0);
      rend.gameObject.collider.isTrigger = false;
      // Each piece gets its own IngredientInMixer along with a fresh body and a solid collider.
      rend.gameObject.AddComponent<IngredientInMixer>();
    }
  }

  public static void OrientateIngredientForTheMixer(IngredientBase ingredient)
  {
    Renderer[] allRenderers = ingredient.transform.GetComponentsInChildren<Renderer>();
    foreach (Renderer rend in allRenderers)
    {
      Transform mixerPoint = rend.transform.Find("MixerPoint");
      if (mixerPoint != null)
      {
        // The piece's world rotation is set to the MixerPoint child's rotation relative to the
        // piece; pieces without that child keep their rotation.
        rend.transform.rotation = mixerPoint.localRotation;
      }
    }
  }

  public static void StopPhysicForMixIngredient(IngredientBase ingredient)
  {
    Renderer[] allRenderers = ingredient.GetComponentsInChildren<Renderer>();
    foreach (Renderer rend in allRenderers)
    {
      // Bodies are removed at the end of the frame, and trigger colliders stop the pieces from
      // colliding physically while still detecting overlaps.
      UnityEngine.Object.Destroy(rend.rigidbody);
      rend.gameObject.collider.isTrigger = true;
    }
  }
}
