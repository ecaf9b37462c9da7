// Working replacement of the Shatter Toolkit plug-in's ShatterTool: Split cuts the object by a plane into two piece objects (copies with the same components), each the part of its box on one side of the plane.
using System.Collections.Generic;
using UnityEngine;

public class ShatterTool : MonoBehaviour
{
    /// <summary>
    /// Splits the object by the plane (the callers give one) into two pieces and destroys the
    /// object: its local box is cut across the local axis nearest to the plane's normal. A plane
    /// that misses the box leaves the object whole, and the object itself is returned.
    /// </summary>
    public List<GameObject> Split(Plane[] planes)
    {
        Plane plane = planes[0];
        GameObject source = gameObject;
        Transform tr = source.transform;
        MeshFilter filter = source.GetComponent<MeshFilter>();
        Vector3 c = Vector3.zero, h = new Vector3(0.5f, 0.5f, 0.5f);
        if (filter != null && filter.sharedMesh != null && filter.sharedMesh.bounds.size != Vector3.zero)
        {
            c = filter.sharedMesh.bounds.center;
            h = filter.sharedMesh.bounds.extents;
        }
        // A normal goes into the object's scaled space by the rotation and then the scale.
        Vector3 n = Vector3.Scale(tr.InverseTransformDirection(plane.normal), tr.lossyScale);
        Vector3 onPlane = tr.InverseTransformPoint(plane.normal * -plane.distance);
        int k = 0;
        for (int i = 1; i < 3; i++)
            if (Mathf.Abs(n[i]) > Mathf.Abs(n[k])) k = i;
        // Where the plane crosses the box's centre line along axis k.
        float s = c[k] + Vector3.Dot(n, onPlane - c) / n[k];
        float lo = c[k] - h[k], hi = c[k] + h[k];
        if (s <= lo || s >= hi) return new List<GameObject> { source };

        List<GameObject> result = new List<GameObject>
        {
            Piece(source, k, c[k], h[k], lo, s),
            Piece(source, k, c[k], h[k], s, hi)
        };
        Destroy(source);
        return result;
    }

    /// <summary>A copy of the object shrunk along local axis k to the part [from, to] of its box.</summary>
    private static GameObject Piece(GameObject source, int k, float center, float half, float from, float to)
    {
        Transform tr = source.transform;
        float fraction = (to - from) / (2f * half);
        Vector3 shift = Vector3.zero;
        shift[k] = (from + to) / 2f - center * fraction;
        Vector3 position = tr.TransformPoint(shift);

        GameObject piece = (GameObject)Object.Instantiate(source);
        piece.name = source.name;
        Transform p = piece.transform;
        p.parent = tr.parent;
        p.localRotation = tr.localRotation;
        Vector3 scale = tr.localScale;
        scale[k] *= fraction;
        p.localScale = scale;
        p.position = position;
        return piece;
    }
}
