/*
 * While stirring is started, moves the spoon collider to where the held pointer's ray hits
 * touchPlane, playing a stirring sound. Releasing the button parks the spoon at (100, 100, 100)
 * and fades the sound out over 1.5 s, stopping it when the fade ends. StartSpoon also enables the
 * collider, while StopSpoon only stops following input.
 */
using UnityEngine;

public class PotSpoonCollider : MonoBehaviour {

    public Transform touchPlane;
    private bool started = false;
    private AudioSource audioSource;

	void Start ()
    {
        audioSource = GetComponentInChildren<AudioSource>();
	}
	
	void Update () {

        if (started)
        {
            if (Input.GetMouseButtonDown(0))
            {

            }

            if (Input.GetMouseButton(0))
            {
                Vector3 stirPosition = GetStirPosition();

                // GetStirPosition returns that parking point when touchPlane is not hit, so the
                // spoon stays where it is.
                if (stirPosition != new Vector3(100f, 100f, 100f))
                {
                    StirSpoon(stirPosition);
                }

            }

            if (Input.GetMouseButtonUp(0))
            {
                StopSpoonSound();
                transform.position = new Vector3(100f, 100f, 100f);
            }
        }
	}

    public void StartSpoon()
    {
        started = true;
        ActivateCollider();
    }

    public void StopSpoon()
    {
        started = false;
    }

    Vector3 GetStirPosition()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Only colliders on the TouchPanel layer are tested, and of those only touchPlane counts.
        RaycastHit[] hits = Physics.RaycastAll(ray, Mathf.Infinity, 1 << LayerMask.NameToLayer("TouchPanel"));
        foreach (RaycastHit hit in hits)
        {
            
            if (hit.transform == touchPlane)
                return hit.point;
        }
        return new Vector3(100f, 100f, 100f);
    }

    void StirSpoon(Vector3 stirPosition)
    {
        PlaySpoonSound();
        transform.position = stirPosition;
    }

    public void ActivateCollider()
    {
        collider.enabled = true;
    }

    public void DeactivateCollider()
    {
        collider.enabled = false;
    }

    private void PlaySpoonSound()
    {
        // Stirring again before a release's fade-out is over calls off its stop and fades back in.
        if(IsInvoking("StopSound"))
        {
            CancelInvoke("StopSound");
            audioSource.GetComponent<AudioVolumeControl>().FadeIn(0.2f, 0);
        }
        // The source is started and faded in only when it is stopped, so calls on every held frame
        // do not restart it.
        if(!audioSource.isPlaying)
        {
            audioSource.Play();
            audioSource.GetComponent<AudioVolumeControl>().FadeIn(0.2f, 0);
        }
    }

    private void StopSpoonSound()
    {
        audioSource.GetComponent<AudioVolumeControl>().FadeOut(1.5f, false);
        Invoke("StopSound", 1.5f);

    }

    private void StopSound()
    {
        audioSource.Stop();
    }
}
