// Working replacement of the cross-promotion kit's sample back button: the on-screen back button component whose touch handlers receive it.
using UnityEngine;

public class CsSampleBackButton : MonoBehaviour
{
}
