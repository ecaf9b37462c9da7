// Working replacement of the Shatter Toolkit plug-in's UV mapper: where in the texture the faces a cut makes are mapped (the pieces here carry no rebuilt mesh, so it is their settings only).
using UnityEngine;

public class TargetUvMapper : MonoBehaviour
{
    public Vector2 targetStart = Vector2.zero;
    public Vector2 targetSize = Vector2.one;
    public bool square;
    public bool centerMeshOrigo;
}
