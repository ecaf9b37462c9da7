using UnityEngine;

/// <summary>
/// Soup bowl that shows steam and tints its liquid.
/// </summary>
public class SoupDish : DishBase
{		
		
		// Update is called once per frame
		void Update ()
		{
		
		}

	public void StartSmokeParticle(){
		GetComponentInChildren<ParticleSystem>().Play();
	}

	/// <summary>
	/// Requires a SoupDishLiquid among the children.
	/// </summary>
	public void AssignColorToLiquid(Color color){
		GetComponentInChildren<SoupDishLiquid>().AssignColor(color);
	}
	
}
