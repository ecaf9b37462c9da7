/*
 * Steps the peeling through the leaves. Each call for leaf ID 2 to 4 turns this object 90 more
 * degrees about y over 1 s, then enables the collider and idle animation of the child leaf with
 * that ID. ID 5 plays this object's animation, enables the saladFinalUtensil collider and starts
 * the sparks. When the sparks stop, after 0.5 s the spark camera is turned off and the game goes
 * straight to the fridge scene.
 */
using UnityEngine;

public class LeavesControl : MonoBehaviour 
{
	
	Vector3 rotation;
	
	AreaSparks stars;
	
	public AudioSource peelLeafSound;
	
	public SaladFinalUtensil saladFinalUtensil;
	
	// Use this for initialization
	void Start () 
	{
		rotation = transform.rotation.eulerAngles;
		stars = GetComponentInChildren<AreaSparks>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void RotateAndEnableNextLeaf(int ID)
	{
		if(ID == 5)
		{
			SlideLettuceOut();
			saladFinalUtensil.collider.enabled = true;
			PlayEndStars();
		}
		else
		{
			// The angle builds on the stored rotation rather than the live transform, so a turn
			// requested mid-tween still ends on an exact 90-degree step.
			rotation.y += 90;
			iTweenParams param = new iTweenParams();
			param.time = 1f;
			param.rotation = rotation;
			iTween.RotateTo(gameObject,param.ToHash());
			
			LeafInSalad[] leaves = GetComponentsInChildren<LeafInSalad>();
			foreach(LeafInSalad tmp in leaves)
			{
				if(tmp.ID == ID)
				{
					tmp.collider.enabled = true;
					tmp.GetComponentInChildren<Animation>().Play("LeafIdle");
				}
			}
		}
	}
	
	void SlideLettuceOut()
	{
		animation.Play();
	}
	
	public void PalyTearLecctuceSound()
	{
		peelLeafSound.Play();
	}
	
	void PlayEndStars()
	{
		stars.OnStopSparks += OnStopSparks;
		stars.ActivateCamera();
		stars.StartSparks();
	}
	
	void OnStopSparks (AreaSparks stars)
	{
		Invoke("PreSaladSceneDone", .5f);
	}
	
	void PreSaladSceneDone()
	{
		stars.DeactivateCamera();
		SceneStepManager.GoToScene(SceneType.FridgeScene, TransitionType.Directly);
	}
}
