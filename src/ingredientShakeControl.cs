/*
 * While EnableShakeEffect(true) is set, each frame gives the rigidbody a random velocity change of
 * ±0.5 on x and z and none on y.
 */
using UnityEngine;

public class ingredientShakeControl : MonoBehaviour {
	
	bool enabled;
	
	void Start () {
	
	}

	void Update () {
	
		if ( enabled )
		{
			ShakeIngredient();
		}
	}
	
	public void EnableShakeEffect(bool flag)
	{
		enabled = flag;
	}
	
	void ShakeIngredient()
	{
		rigidbody.AddForce( new Vector3 (Random.Range(-0.5f, 0.5f), 
			                             0.0f, 
			                             Random.Range(-0.5f, 0.5f)), 
			                             ForceMode.VelocityChange);
	}
	
	
}
