using UnityEngine;

/// <summary>
/// Shows or hides the hole and its frame together.
/// </summary>
public class LoaderHole : MonoBehaviour
{
    [SerializeField]
    private Renderer holeRenderer;
    [SerializeField]
    private Renderer holeFrameRenderer;

    public void ShowHole()
    {
        ToggleHole(true);
    }

    public void HideHole()
    {
        ToggleHole(false);
    }

    private void ToggleHole(bool isVisible)
    {
        holeRenderer.enabled = isVisible;
        holeFrameRenderer.enabled = isVisible;
    }
}
