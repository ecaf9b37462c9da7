// Working replacement of the Vectrosity plug-in's line: its points and whether it is shown; the look (colour, material, width, kind, joins) is for a renderer, which is not here.
using UnityEngine;

public enum LineType { Continuous }

public enum Joins { Weld }

/// <summary>An int passed by reference, so the index VectorManager hands out stays right when entries before it are removed.</summary>
public class RefInt
{
    public int i;
    public RefInt(int value) { i = value; }
}

public class VectorLine
{
    public Vector3[] points3;
    public bool active = true;

    public VectorLine(string name, Vector3[] points, Color color, Material material, float width, LineType lineType, Joins joins)
    {
        points3 = points;
    }

    /// <summary>Makes the line use these points (their number may differ from before).</summary>
    public void Resize(Vector3[] points)
    {
        points3 = points;
    }
}
