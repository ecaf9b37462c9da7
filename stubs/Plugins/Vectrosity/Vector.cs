// Working replacement of the Vectrosity plug-in's static drawing API: lines are kept as point lists and drawn by nobody (there is no line renderer to rebuild).
using UnityEngine;

public static class Vector
{
    /// <summary>The camera lines are drawn for; nothing draws here.</summary>
    public static void SetCamera(Camera cam) { }

    /// <summary>The repeat of the line's texture; no texture is drawn here.</summary>
    public static void SetTextureScale(VectorLine line, float textureScale) { }

    /// <summary>Rebuilds the line's mesh from its points; there is no mesh here.</summary>
    public static void DrawLine(VectorLine line) { }

    public static void DestroyLine(ref VectorLine line)
    {
        if (line != null) line.active = false;
        line = null;
    }
}
