using UnityEngine;

/// <summary>
/// Marker component that EggBlendAnimated finds to get the egg's mesh object.
/// </summary>
public class EggBlendAnimatedRenderer : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
