/*
 * Starts every background effect assigned in the inspector with one Animate call: fade-outs,
 * parallax moves, camera zooms, floating layers, layer zooms, gradient fades and flower paths.
 * Each effect applies its own startTime delay, so every StartAnimate call here happens in the same
 * frame. The order of the loops does not set the order on screen. MoveBackground and
 * ScaleBackground are not in these lists, because they start themselves.
 */
using UnityEngine;

public class MovingBackground : MonoBehaviour
{
    [SerializeField]
    private FadeOutBackground[] fadeOutBackgrounds;

    [SerializeField]
    private ParalaxMovebackground[] paralaxMovebackgrounds;

    [SerializeField]
    private ZoomCamera[] zoomingCameras;

    [SerializeField]
    private FloatingBackground[] floatingBackgrounds;
	
	[SerializeField]
	private ZoomBackground[] zoomBackgrounds;

    [SerializeField]
    private GradientFade[] gradientFades;

    [SerializeField]
    private FlowersBackground[] flowersBackground;

	public float animationDuration = 4.5f;

    /// <summary>
    /// An empty array simply starts nothing of that kind.
    /// </summary>
    public void Animate()
	{
        foreach (FadeOutBackground fadeOutBackground in fadeOutBackgrounds)
        {
            fadeOutBackground.StartAnimate();
        }

        foreach (ParalaxMovebackground paralaxMoveBackground in paralaxMovebackgrounds)
        {
            paralaxMoveBackground.StartAnimate();
        }

        foreach (ZoomCamera zoomCamera in zoomingCameras)
        {
            zoomCamera.StartAnimate();
        }
        
        foreach (FloatingBackground floatingBackground in floatingBackgrounds)
        {
            floatingBackground.StartAnimate();
        }
        
        foreach (ZoomBackground zoomBackground in zoomBackgrounds)
        {
            zoomBackground.StartAnimate();
        }

        foreach (GradientFade gradientFade in gradientFades)
        {
            gradientFade.StartAnimate();
        }

        foreach (FlowersBackground flowers in flowersBackground)
        {
            flowers.StartAnimate();
        }
	}
}
