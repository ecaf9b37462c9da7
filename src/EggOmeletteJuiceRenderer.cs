using UnityEngine;

/// <summary>
/// Marker component used to find the juice renderer child.
/// </summary>
public class EggOmeletteJuiceRenderer : MonoBehaviour
{
		// Use this for initialization
		void Start ()
		{

		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}
}
