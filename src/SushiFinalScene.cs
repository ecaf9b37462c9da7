/*
 * Provides the sushi plate as the final-scene utensil. Start and pause do nothing, and ingredients
 * passed to it are ignored. Finishing puts the tray at the plate's origin, shrinks the plate to
 * 0.7 and removes any VectorCam object. The camera point is the start camera, labels sit at the
 * plate's position, and the collider is switched on and off on request.
 */
using UnityEngine;

public class SushiFinalScene : FinalUtensil {

    [SerializeField]
    private PlateForSushi plate;
    [SerializeField]
    private Camera startCamera;

    public override void FinalSceneStart()
    { 
    }

    public override void FinalScenePaused()
    {
    }

    public override void FinalUtensilDone()
    {
        // This sets the plate to the same end state as Sushi.ChangePlateSize, so either path
        // leaves the plate alike.
        plate.takeOutTray.transform.localPosition = Vector3.zero;
        plate.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
        if (GameObject.Find("VectorCam"))
            Destroy(GameObject.Find("VectorCam"));
    }

    public override Transform GetCameraPoint()
    {
        return startCamera.transform;
    }

    public override void AddIngredient(IngredientBase ingredient)
    {
        // don't need to implement
    }

    public override void ActivateCollider()
    {
        collider.enabled = true;
    }

    public override void DesactivateCollider()
    {
        collider.enabled = false;
    }

    /// <summary>
    /// Labels go over the plate.
    /// </summary>
    public override Vector3 GetIngredientLabelPosition()
    {
        return plate.transform.position;
    }
}
