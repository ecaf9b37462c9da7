/*
 * Makes the sushi dish run the base drag-plane setup and then disable its own collider.
 */
using UnityEngine;

public class SushiDish : DishBase
{
    public override void SetDragPlane()
    {
        base.SetDragPlane();
        DisableCollider();
    }
    
}
