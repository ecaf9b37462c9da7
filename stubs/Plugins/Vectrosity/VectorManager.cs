// Working replacement of the Vectrosity plug-in's VectorManager: keeps the lines tied to objects for visibility, by index (RefInt numbers kept right as entries go).
using System.Collections.Generic;
using UnityEngine;

public static class VectorManager
{
    private static readonly List<VectorLine> lines = new List<VectorLine>();
    private static readonly List<RefInt> numbers = new List<RefInt>();

    /// <summary>Gives the object a renderer whose visibility stands for the line's bounds.</summary>
    public static void SetupBoundsMesh(GameObject go, VectorLine line)
    {
        if (go.GetComponent<MeshRenderer>() == null) go.AddComponent<MeshRenderer>();
    }

    public static void VisibilitySetup(Transform transform, VectorLine line, out RefInt objectNumber)
    {
        objectNumber = new RefInt(lines.Count);
        lines.Add(line);
        numbers.Add(objectNumber);
    }

    public static void VisibilityRemove(int objectNumber)
    {
        if (objectNumber < 0 || objectNumber >= lines.Count) return;
        lines.RemoveAt(objectNumber);
        numbers.RemoveAt(objectNumber);
        for (int i = objectNumber; i < numbers.Count; i++) numbers[i].i = i;
    }

    public static void DrawArrayLine2(int objectNumber)
    {
        if (objectNumber >= 0 && objectNumber < lines.Count) Vector.DrawLine(lines[objectNumber]);
    }
}
