/*
 * When started, waits startTime seconds and then moves the camera object along z by dist from
 * wherever it is at that moment.
 */
using UnityEngine;

public class ZoomCamera : MonoBehaviour
{
	[SerializeField]
    private GameObject camera;
    [SerializeField]
    private float startTime;
	[SerializeField]
    private float duration;
	[SerializeField]
    private float dist;
	[SerializeField]
    private LeanTweenType type;
	
	public void StartAnimate()
	{
		Invoke("Zoom", startTime);
	}
	
	private void Zoom()
	{
		LeanTweenParams leanTweenParams = new LeanTweenParams { easeType = type };
		Vector3 targ = camera.transform.position;
		// The offset is relative, so repeated starts add up: dist 2 run twice moves the camera by
		// 4.
		targ.z += dist;
		LeanTween.move(camera, targ, duration, leanTweenParams.ToHash());
	}
}
