// Working replacement of the 2D Toolkit plug-in's text mesh: text, colour and scale, which the mesh would show after Commit (nothing renders it here).
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;

    /// <summary>Rebuilds the mesh from text, colour and scale; there is no mesh to rebuild here.</summary>
    public void Commit() { }
}
