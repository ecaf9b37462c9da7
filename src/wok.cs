using UnityEngine;
public class wok : MonoBehaviour
{
		public shakeTest shakeScript;
		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}
		
		/// <summary>
		/// Forwards to the shake script so tosses can be triggered on this object by name, for
		/// example by messages.
		/// </summary>
		void SimulateCook ()
		{
		shakeScript.SimulateCook();
		}
		
		void EnableSimulateCook ()
		{
		shakeScript.EnableSimulateCook();
		}
}
