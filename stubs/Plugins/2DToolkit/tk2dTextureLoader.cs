// Working replacement of the 2D Toolkit plug-in's texture loader: a marker component the testers look up (textures are blank placeholders here).
using UnityEngine;

public class tk2dTextureLoader : MonoBehaviour
{
}
