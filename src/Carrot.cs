/*
 * Readies a carrot for plating: it leaves its parent, is scaled up, and each child renderer's
 * object becomes a solid body under gravity.
 */
using UnityEngine;

public class Carrot : IngredientBase
{
    public override void PrepareIngredientInPlate(FitInSpace fitInSpace)
    {
        transform.parent = null;
        transform.localScale = new Vector3(3.5f, 3.5f, 3.5f);

        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        foreach (Renderer renderer in renderers)
        {
            renderer.collider.isTrigger = false;
            Rigidbody body = renderer.rigidbody;
            if (body == null)
            {
                // A body is added only when one is missing.
                body = renderer.gameObject.AddComponent<Rigidbody>();
            }

            body.useGravity = true;
        }
    }
}
