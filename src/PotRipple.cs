/*
 * Plays or stops the child animated ripple sprite; it starts stopped until Pot turns on the
 * boiling effects.
 */
using UnityEngine;

public class PotRipple : MonoBehaviour {

	void Start () {
        DeactivateRipple();
	}
	
	void Update () {
	
	}

    public void ActivateRipple()
    {
        GetComponentInChildren<tk2dAnimatedSprite>().Play();
    }

    public void DeactivateRipple()
    {
        GetComponentInChildren<tk2dAnimatedSprite>().Stop();
    }
}
