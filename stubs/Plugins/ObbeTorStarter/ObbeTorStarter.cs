// Working replacement of the ObbeTor starter plug-in (the device's start-up splash): present only when a level adds one; it animates out once animateOutStartPoll answers true, then raises OnAnimationOutComplete.
using System;
using UnityEngine;

public class ObbeTorStarter : MonoBehaviour
{
    public static Func<bool> animateOutStartPoll;
    public static event Action OnAnimationOutComplete;

    private const float animationOutTime = 0.5f;

    private static ObbeTorStarter instance;
    private float outTime = -1f;

    public static bool IsPresent() { return instance != null; }

    private void Awake() { instance = this; }

    private void Update()
    {
        if (outTime < 0f)
        {
            if (animateOutStartPoll != null && animateOutStartPoll()) outTime = 0f;
            return;
        }
        outTime += Time.deltaTime;
        if (outTime < animationOutTime) return;
        if (OnAnimationOutComplete != null) OnAnimationOutComplete();
        Destroy(gameObject);
    }
}
