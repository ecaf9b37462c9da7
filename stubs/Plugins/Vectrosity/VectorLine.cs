// Working replacement of the Vectrosity plug-in's line: the points, colour, material, width and kind of a line; nobody renders it here.
using UnityEngine;

public enum LineType { Continuous, Discrete }

public enum Joins { Fill, Weld, None }

/// <summary>An int passed by reference, so the index VectorManager hands out stays right when entries before it are removed.</summary>
public class RefInt
{
    public int i;
    public RefInt(int value) { i = value; }
}

public class VectorLine
{
    public string name;
    public Vector3[] points3;
    public Color color;
    public Material material;
    public float lineWidth;
    public LineType lineType;
    public Joins joins;
    public bool active = true;
    public float textureScale;
    /// <summary>The screen points of the last draw, through the camera given to Vector.SetCamera.</summary>
    public Vector3[] screenPoints = new Vector3[0];

    public VectorLine(string name, Vector3[] points, Color color, Material material, float width, LineType lineType, Joins joins)
    {
        this.name = name;
        points3 = points;
        this.color = color;
        this.material = material;
        lineWidth = width;
        this.lineType = lineType;
        this.joins = joins;
    }

    /// <summary>Makes the line use these points (their number may differ from before).</summary>
    public void Resize(Vector3[] points)
    {
        points3 = points;
    }
}
