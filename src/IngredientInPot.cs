/*
 * Makes an ingredient bob up and down and sway about its up axis while floating, starting as soon
 * as Start runs.
 */
using UnityEngine;

public class IngredientInPot : MonoBehaviour {

    bool floating;

    float maxY;
    float phase;

    float originalYPosition;
    float originalXRotation;

    Vector3 rotationOrigin;
    float startingTime;

	void Start () {
        // The bob amplitude is a quarter of the renderer's half-height, and a random phase keeps
        // several ingredients out of step.
        maxY = renderer.bounds.extents.y / 4f;
        phase = Random.value * Mathf.PI;
        originalYPosition = transform.position.y;
        originalXRotation = transform.eulerAngles.x;
        StartFloating();
	}

	void Update () {
        if(floating)
        {
            transform.position = Vector3Helper.ModifyY(transform.position, originalYPosition + maxY * Mathf.Sin(2 * (Time.time - startingTime) + phase));
            rotationOrigin = renderer.bounds.center;
            // Turns about the renderer centre by up to half a degree per frame, with the sign
            // following the sine of elapsed time, so it sways back and forth.
            transform.RotateAround(rotationOrigin, transform.up, Mathf.Abs(Mathf.Sin(Time.time - startingTime)) * 0.5f * Mathf.Sign(Mathf.Sin(Time.time - startingTime)));
        }
        
	}

    public void StartFloating()
    {
        floating = true;
        startingTime = Time.time;
    }

    public void StopFloating()
    {
        floating = false;
    }
}
