/*
 * Holds vinegar state for an ingredient. While StartChangeVinegarLevel(true, ...) is in effect,
 * each Update writes finalVinegarLevel into the IngredientBase on the same object.
 * SetStartVinegarLevelAndTime stores the current level and Time.time, and the level written each
 * frame is whatever SetFinalVinegarLevel last set.
 */
using UnityEngine;

public class IngredientControlInSalad : MonoBehaviour 
{

	float startVinegarLevel;
	
	float startTime;
	
	float duration;
	
	bool startChangeVinegarLevel;
	
	float finalVinegarLevel;
	
	// Use this for initialization
	void Start () 
	{
		startVinegarLevel = 0;	
		duration = 50;
		finalVinegarLevel = 0;
		startChangeVinegarLevel = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(startChangeVinegarLevel)
		{
			ChangeVinegarLevel();
		}
	}
	
	public void SetStartVinegarLevelAndTime()
	{
		if(this.GetComponent<IngredientBase>() != null)
		{
			startVinegarLevel = this.GetComponent<IngredientBase>().GetVinegarLevel();
		}
		
		startTime = Time.time;
	}
	
	public void StartChangeVinegarLevel(bool flag,float time)
	{	
		if(flag)
		{
			startChangeVinegarLevel = true;
			
			// duration changes only when flag is true. A false call keeps the previous duration
			// and just stops the per-frame writes.
			duration = time;
		}
		
		if(!flag)
		{
			startChangeVinegarLevel = false;
		}
	}
	
	void ChangeVinegarLevel()
	{

		// If there is no IngredientBase, each Update in the changing state does nothing.
		if( this.GetComponent<IngredientBase>() != null)
		{
			this.GetComponent<IngredientBase>().SetVinegarLevel(finalVinegarLevel);
		}
	}
	
	public void SetFinalVinegarLevel(float level)
	{
		finalVinegarLevel = level;
	}
	
	public float GetFinalVinegarLevel()
	{
		return finalVinegarLevel;
	}
	
	public bool GetIfStartChangeVinegarLevel()
	{
		return startChangeVinegarLevel;
	}
	
}
