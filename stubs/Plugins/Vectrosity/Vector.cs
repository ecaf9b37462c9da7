// Working replacement of the Vectrosity plug-in's static drawing API: drawing projects a line's points to the screen through the chosen camera; there is no line renderer.
using UnityEngine;

public static class Vector
{
    private static Camera camera;

    public static void SetCamera(Camera cam) { camera = cam; }

    public static void SetTextureScale(VectorLine line, float textureScale) { line.textureScale = textureScale; }

    public static void DrawLine(VectorLine line) { DrawLine(line, null); }

    /// <summary>Draws the line with its points in the space of the given object (world when null).</summary>
    public static void DrawLine(VectorLine line, Transform space)
    {
        if (line == null || !line.active) return;
        Camera cam = camera != null ? camera : Camera.main;
        Vector3[] screen = new Vector3[line.points3.Length];
        for (int i = 0; i < screen.Length; i++)
            screen[i] = cam != null ? cam.WorldToScreenPoint(World(line.points3[i], space)) : World(line.points3[i], space);
        line.screenPoints = screen;
    }

    private static Vector3 World(Vector3 p, Transform space) { return space != null ? space.TransformPoint(p) : p; }

    public static void DestroyLine(ref VectorLine line)
    {
        if (line != null) line.active = false;
        line = null;
    }
}
