/*
 * Switches every collider on this object and its children on or off together; they start off, and
 * Pot's EnableColliders turns them on.
 */
using UnityEngine;

public class PotColliders : MonoBehaviour {

    void Start ()
    {
        DesactivateCollider();
    }
	
	void Update () {
	
	}

    public void ActivateColliders()
    {
        Collider[] allColliders = transform.GetComponentsInChildren<Collider>();

        foreach(Collider collider in allColliders )
        {
            collider.enabled = true;
        }
    }

    public void DesactivateCollider()
    {
        Collider[] allColliders = transform.GetComponentsInChildren<Collider>();

        foreach (Collider collider in allColliders)
        {
            collider.enabled = false;
        }
    }
}
