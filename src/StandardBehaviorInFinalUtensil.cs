/*
 * Static helpers that set up an IngredientBase's pieces (each child object with a Renderer) for a
 * final container: soup pot, wok, wok dish, salad bowl or dish, and plate. Most preparations
 * detach the root and disable its collider, then loop over the child renderers to add or configure
 * a Rigidbody and attach drag, bubble or control components, so each piece simulates on its own.
 * The dish placement methods read limit markers under the dish's "ingredientPosition" child and
 * shift each piece inside them with its physics switched off. The remaining methods act on pieces
 * that are already set up: WokSimulateCook pushes wok pieces, SetParentPositionOnly moves the root
 * while the pieces stay put, and ControlFallingDirection cancels upward motion.
 */
using System;
using UnityEngine;
public class StandardBehaviorInFinalUtensil
{
  public static void PrepareForSoup(IngredientBase ingredient)
  {
    ingredient.transform.parent = null;
    ingredient.collider.enabled = false;
    Renderer[] allRenderers = ingredient.GetComponentsInChildren<Renderer>();
    foreach (Renderer rend in allRenderers)
    {
      // AddComponent is called without a check, so this assumes the piece has no Rigidbody yet;
      // rigidbody is read right after to configure the new body.
      rend.gameObject.AddComponent<Rigidbody>();
      rend.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
      rend.rigidbody.velocity = new Vector3(0, 0, 0);
      // Colliders must be solid rather than triggers so pieces rest on each other and on the pot.
      rend.gameObject.collider.isTrigger = false;
      // Each piece gets its own drag controller with an upward normal and a maxPower of 1.0, lower
      // than the 2.5 used for the wok.
      PhysicDragInPot ctrl = rend.gameObject.AddComponent<PhysicDragInPot>();
      ctrl.normal = new Vector3(0, 1, 0);
      ctrl.maxPower = 1.0f;
    }
  }

  public static void ResetIngredientPhysicInPot(IngredientBase ingredient)
  {
    Renderer[] allRenderers = ingredient.GetComponentsInChildren<Renderer>();
    foreach (Renderer rend in allRenderers)
    {
      // Each piece's collider is re-enabled before its physics resumes.
      rend.collider.enabled = true;
      // A body is added only to pieces whose body was removed earlier.
      if (rend.rigidbody == null)
        rend.gameObject.AddComponent<Rigidbody>();
    }
  }

  public static void PutIngredientInTheWok(IngredientBase ingredient)
  {
    ingredient.ResetIngredientComponents();
    ingredient.transform.GetComponent<Drag3d>().enabled = false;
    ingredient.collider.enabled = false;
    ingredient.transform.parent = null;
    // The wok control goes on the root, while PhysicDrag3d, PiecesInWokControl and CreateBubble go
    // on each piece.
    ingredient.gameObject.AddComponent<IngredientInWokControl>();
    Renderer[] allRenderers = ingredient.GetComponentsInChildren<Renderer>();
    foreach (Renderer rend in allRenderers)
    {
      rend.gameObject.collider.isTrigger = false;
      // Assumes every piece carries a BoxCollider, because its size is read without a null check.
      BoxCollider currentCollider = rend.gameObject.GetComponent<BoxCollider>();
      Vector3 cSize = currentCollider.size;
      // Each collider axis is widened so that size times localScale is at least 0.03. For example,
      // size.x 0.1 with localScale.x 0.2 gives 0.02, so size.x becomes 0.03 / 0.2 = 0.15. Only the
      // piece's own localScale is used, not its parents' scale.
      if (cSize.x * rend.transform.localScale.x < .03f)
      {
        cSize.x = .03f / rend.transform.localScale.x;
      }
      if (cSize.y * rend.transform.localScale.y < .03f)
      {
        cSize.y = .03f / rend.transform.localScale.y;
      }
      if (cSize.z * rend.transform.localScale.z < .03f)
      {
        cSize.z = .03f / rend.transform.localScale.z;
      }
      currentCollider.size = cSize;
      PhysicDrag3d ctrl = rend.gameObject.AddComponent<PhysicDrag3d>();
      PiecesInWokControl wokctrl = rend.gameObject.AddComponent<PiecesInWokControl>();
      ctrl.normal = new Vector3(0, 1, 0);
      ctrl.maxPower = 2.5f;
      CreateBubble cb = rend.gameObject.AddComponent<CreateBubble>();
      cb.GenerateBubbles();
      Rigidbody rigid = rend.rigidbody;
      // An existing body is reused so that a second Rigidbody is not added.
      if (rigid == null)
      {
        rigid = rend.gameObject.AddComponent<Rigidbody>();
      }
      rigid.useGravity = true;
      rigid.velocity = Vector3.zero;
    }
  }

  public static void PutIngredientInWokDish(IngredientBase ingredient, DishBase wokDish)
  {
    // Limits come from six marker children named MaxY, MinY, MaxX, MinX, MaxZ and MinZ, and each
    // marker contributes only one coordinate of its world position.
    Transform ingredientPosition = wokDish.transform.Find("ingredientPosition");
    float maxY = ingredientPosition.FindChild("MaxY").position.y;
    float minY = ingredientPosition.FindChild("MinY").position.y;
    float maxX = ingredientPosition.FindChild("MaxX").position.x;
    float minX = ingredientPosition.FindChild("MinX").position.x;
    float maxZ = ingredientPosition.FindChild("MaxZ").position.z;
    float minZ = ingredientPosition.FindChild("MinZ").position.z;
    Renderer[] allRenderers = ingredient.GetComponentsInChildren<Renderer>();
    foreach (Renderer rend in allRenderers)
    {
      // Physics is frozen first so gravity or collisions do not undo the corrections below.
      if (rend.rigidbody != null)
      {
        rend.rigidbody.useGravity = false;
        rend.rigidbody.isKinematic = true;
      }
      if (rend.collider != null)
      {
        rend.collider.enabled = false;
      }
      // Each check shifts the piece by the amount its world bounds overshoot one limit; for
      // example, bounds.max.y of 1.3 against maxY 1.0 moves it down by 0.3. Max is checked before
      // min, so a piece taller than the range ends up aligned with the min limit.
      if (rend.bounds.max.y > maxY)
      {
        Vector3 rendPos = rend.transform.position;
        rendPos.y += (maxY - rend.bounds.max.y);
        rend.transform.position = rendPos;
      }
      if (rend.bounds.min.y < minY)
      {
        Vector3 rendPos = rend.transform.position;
        rendPos.y += (minY - rend.bounds.min.y);
        rend.transform.position = rendPos;
      }
      if (rend.bounds.max.x > maxX)
      {
        Vector3 rendPos = rend.transform.position;
        rendPos.x += (maxX - rend.bounds.max.x);
        rend.transform.position = rendPos;
      }
      if (rend.bounds.min.x < minX)
      {
        Vector3 rendPos = rend.transform.position;
        rendPos.x += (minX - rend.bounds.min.x);
        rend.transform.position = rendPos;
      }
      if (rend.bounds.max.z > maxZ)
      {
        Vector3 rendPos = rend.transform.position;
        rendPos.z += (maxZ - rend.bounds.max.z);
        rend.transform.position = rendPos;
      }
      if (rend.bounds.min.z < minZ)
      {
        Vector3 rendPos = rend.transform.position;
        rendPos.z += (minZ - rend.bounds.min.z);
        rend.transform.position = rendPos;
      }
    }
  }

  public static void WokSimulateCook(IngredientBase ingredient)
  {
    Renderer[] allRenderers = ingredient.GetComponentsInChildren<Renderer>();
    foreach (Renderer rend in allRenderers)
    {
      PiecesInWokControl wokControl = rend.transform.GetComponent<PiecesInWokControl>();
      if (wokControl != null)
      {
        // Each piece gets random x and z from -50 to 49 (the integer Range excludes its upper
        // bound) and a fixed 200 for y; pieces without PiecesInWokControl are skipped.
        wokControl.SimulateCook(UnityEngine.Random.Range(-50, 50), 200, UnityEngine.Random.Range(-50, 50));
      }
    }
  }

  public static void PutIngredientInSaladBowl(IngredientBase ingredient)
  {
    ingredient.ResetIngredientComponents();
    ingredient.transform.parent = null;
    // No per-piece physics is added here; PrepareSaladPhysic does that later.
    ingredient.collider.enabled = false;
  }

  public static void PutIngredientInSaladDish(IngredientBase ingredient, DishBase saladDish)
  {
    Transform ingredientPosition = saladDish.transform.Find("ingredientPosition");
    float maxY = ingredientPosition.FindChild("MaxY").position.y;
    float minY = ingredientPosition.FindChild("MinY").position.y;
    float maxX = ingredientPosition.FindChild("MaxX").position.x;
    float minX = ingredientPosition.FindChild("MinX").position.x;
    float maxZ = ingredientPosition.FindChild("MaxZ").position.z;
    float minZ = ingredientPosition.FindChild("MinZ").position.z;
    Renderer[] allRenderers = ingredient.GetComponentsInChildren<Renderer>();
    foreach (Renderer rend in allRenderers)
    {
      if (rend.rigidbody != null)
      {
        rend.rigidbody.useGravity = false;
        rend.rigidbody.isKinematic = true;
      }
      if (rend.collider != null)
      {
        rend.collider.enabled = false;
      }
      // Only the vertical limits are enforced for the salad dish.
      if (rend.bounds.max.y > maxY)
      {
        Vector3 rendPos = rend.transform.position;
        rendPos.y += (maxY - rend.bounds.max.y);
        rend.transform.position = rendPos;
      }
      if (rend.bounds.min.y < minY)
      {
        Vector3 rendPos = rend.transform.position;
        rendPos.y += (minY - rend.bounds.min.y);
        rend.transform.position = rendPos;
      }
    }
  }

  public static void PrepareForPlate(IngredientBase ingredient, FitInSpace fitInSpace)
  {
    ingredient.transform.parent = null;
    // The fitInSpace filter is applied to the ingredient before its pieces get physics.
    ingredient.AdaptIngredientBasedOnFilter(fitInSpace);
    Renderer[] allRenderers = ingredient.GetComponentsInChildren<Renderer>();
    foreach (Renderer rend in allRenderers)
    {
      // Assumes every piece has a collider; it is made solid so the pieces land on the plate
      // instead of passing through.
      rend.collider.isTrigger = false;
      Rigidbody rigid = rend.rigidbody;
      if (rigid == null)
      {
        rigid = rend.gameObject.AddComponent<Rigidbody>();
      }
      rigid.useGravity = true;
    }
  }

  public static void SetParentPositionOnly(IngredientBase ingredient, Vector3 newPosition)
  {
    // Moving the root carries its child pieces by delta, and each piece is then translated by
    // -delta in world space. For example, moving the root from (0,0,0) to (0,1,0) lifts a child by
    // 1, and the child is then moved back down by 1.
    Vector3 oldPosition = ingredient.transform.position;
    ingredient.transform.position = newPosition;
    Vector3 delta = newPosition - oldPosition;
    Renderer[] allRenderers = ingredient.GetComponentsInChildren<Renderer>();
    foreach (Renderer rend in allRenderers)
    {
      rend.transform.Translate(-delta, Space.World);
    }
  }

  public static void ControlFallingDirection(IngredientBase ingredient)
  {
    Rigidbody[] allRigids = ingredient.GetComponentsInChildren<Rigidbody>();
    foreach (Rigidbody rigid in allRigids)
    {
      // Only upward velocity is removed, so (1,2,-3) becomes (1,0,-3); horizontal and downward
      // motion is kept.
      if (rigid.velocity.y > 0)
      {
        rigid.rigidbody.velocity -= new Vector3(0, rigid.velocity.y, 0);
      }
    }
  }

  public static void PrepareSaladPhysic(IngredientBase ingredient)
  {
    // The salad control goes on the root, while each piece gets a solid collider and a gravity
    // body with its velocity cleared.
    ingredient.gameObject.AddComponent<IngredientControlInSalad>();
    Renderer[] allRenderers = ingredient.GetComponentsInChildren<Renderer>();
    foreach (Renderer rend in allRenderers)
    {
      rend.collider.isTrigger = false;
      Rigidbody rigid = rend.rigidbody;
      if (rigid == null)
      {
        rigid = rend.gameObject.AddComponent<Rigidbody>();
      }
      rigid.useGravity = true;
      rigid.velocity = Vector3.zero;
    }
  }
}
