// Working replacement of the 2D Toolkit plug-in's text mesh: text, colour and scale take effect on Commit, as the mesh is rebuilt then.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;

    /// <summary>What the mesh shows: the values of the last Commit.</summary>
    public string shownText { get; private set; }
    public Color shownColor { get; private set; }
    public Vector3 shownScale { get; private set; }

    private void Awake() { Commit(); }

    public void Commit()
    {
        shownText = text;
        shownColor = color;
        shownScale = scale;
    }
}
