using UnityEngine;

public class PiecesInWokControl : MonoBehaviour {
	
	private bool enabledSimulate;

	// Use this for initialization
	void Start () {
		enabledSimulate = true;	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Applies a single force per EnableSimulate call; repeated calls before that are ignored.
	/// </summary>
	public void SimulateCook(int x, int y, int z){
		if(enabledSimulate){
			this.rigidbody.AddForce(x, y, z);
			enabledSimulate = false;
		}
		
	}
	public void EnableSimulate(){
		enabledSimulate = true;
	}
}
