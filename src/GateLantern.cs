/*
 * Plays a lantern's idle loop. On a touch or a gate open or close call, it cross-fades to another
 * clip and returns to idle once that clip's length has passed.
 */
using UnityEngine;

public class GateLantern : MonoBehaviour
{
    private Animation animation;

	private void Awake()
	{
        animation = GetComponent<Animation>();
        GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
	}	

    void Start()
    {
        PlayIdleAnimation();
    }

    private void OnTouch(UnityInputDetectorTouch touch)
    {
        PlayAnimation("click");
    }

    private void PlayIdleAnimation()
    {
        animation.CrossFade("idle");
    }

    private void PlayAnimation(string animationName)
    {
        // Cancelling the pending return restarts the timer for the newest clip, so an earlier
        // timer cannot cut it short.
        CancelInvoke("PlayIdleAnimation");
        animation.CrossFade(animationName);
        // Example: a click clip of 1.2 seconds brings idle back 1.2 seconds after the last call.
        float delay = animation[animationName].clip.length;
        Invoke("PlayIdleAnimation", delay);
    }

    public void GateOpen()
    {
        PlayAnimation("open");
    }

    public void GateClose()
    {
        PlayAnimation("close");
    }

    private void OnDestroy()
    {
        GetComponent<UnityInputDetectorBehaviour>().OnTouch -= OnTouch;
    }
}
