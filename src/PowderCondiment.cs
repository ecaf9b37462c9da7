/*
 * Shaker-style condiment. While it is dragged, Update flips the bottle 180 degrees about local z
 * the first time the pointer is over a listed collider. Once the flip tween completes, each
 * frame's movement speed is checked, and a fast enough shake raises the in-dish event and runs
 * particles and sound for effectDuration seconds. Drag end stops the particles, rotates the bottle
 * back, tweens it home and clears the drag flag. rotated changes only in tween completion
 * callbacks, so shakes during the 0.1 s flip are ignored.
 */
using UnityEngine;

public class PowderCondiment : ICondiment
{	
	ParticleSystem particle;
	
	public Transform particleMinimumY;
	
	bool effectPlaying;
	
	bool rotated;
	
	Vector3 lastPosition;
	
	bool beingDragged;
	
	public float minSpeedToActivate = 10;
	
	public float effectDuration = .2f;
	
	protected override void Start ()
	{
       
		base.Start();

		particle = GetComponentInChildren<ParticleSystem>();
		
		drag.OnDrag += OnDrag;
		drag.OnDragStart += OnDragStart;
		drag.OnDragEnd += OnDragEnd;
	}
	
	void Update()
	{	
		if(beingDragged)
		{

			if(!rotated && isOnFinalSceneCollider)//调节调味品朝向
			{
				ReverseBottle();
			}
			
			// effectPlaying blocks a new effect until EffectEnded runs, so one shake burst raises
			// the in-dish event once per effect.
			if(isOnFinalSceneCollider && !effectPlaying  && rotated)//粒子从调料瓶落下时
			{
			    CheckShakeMove();
			}
			
			// The position is saved after the check, so CheckShakeMove always compares with the
			// previous dragged frame.
			lastPosition = transform.position;
		}
	}
	
	protected override void OnDragStart (Drag3d drag3d)
	{
		base.OnDragStart(drag);
		
		beingDragged = true;
	}

	void ReverseBottle()
	{	
		iTween.StopByName(gameObject, "condimentBottleReverseBack");
		
		iTweenParams param = new iTweenParams();  
      
        param.name="condimentBottleReverse";  
          
        param.isLocal=true;  
          
        param.rotation=new Vector3(0,0,180);  
          
        param.time=.1f;  
      
        param.onComplete="OnRotated";   
		
		param.onCompleteTarget = gameObject;
          
        iTween.RotateTo(gameObject,param.ToHash()); 
	}
	
	void OnRotated()
	{
		rotated = true;
	}
	
	protected override void OnDragEnd (Drag3d drag3d)
	{
		base.OnDragEnd(drag);
		
		particle.Stop();
		
		ReverseBottleBack();
		
		GoBackInitialPosition();
		
		beingDragged = false;
	}
	
	void ReverseBottleBack()
	{	
		iTween.StopByName(gameObject, "condimentBottleReverse");
		
		iTweenParams param = new iTweenParams();  
      
        param.name="condimentBottleReverseBack";  
          
        param.isLocal=true;  
          
        param.rotation=new Vector3(0, 0, -360);  
          
        param.time=.1f;  
      
        param.onComplete="OnRotaeBack";   
		
		param.onCompleteTarget = gameObject;
          
        iTween.RotateTo(gameObject,param.ToHash()); 
			
	}
	void OnRotaeBack()
	{	
		rotated = false;
	}
	
	void CheckShakeMove()
	{
        Vector3 distance = transform.position - lastPosition;
		
		// For example, moving 0.05 units in 0.02 s gives 0.05 / 0.02 * 10 = 25, which is above the
		// default threshold of 10 and starts the effect.
		float speed = ((distance.magnitude / Time.deltaTime)  * 10);

		if(speed > minSpeedToActivate)
		{
			StartEffectFor(effectDuration);
		}
	}
	
	void DeleteLowParticle()
	{
		// The array is sized to the live count, and only the itemCount entries filled by
		// GetParticles are scanned and written back.
		ParticleSystem.Particle[] particleList = new ParticleSystem.Particle[particle.particleCount];
		
		int itemCount = 0;
		itemCount = particle.GetParticles(particleList);
		
		for(int i = 0; i < itemCount; i++)
		{
			if(particleList[i].position.y < particleMinimumY.position.y)
			{
				// Particles below particleMinimumY are shrunk to zero size, which hides them.
				particleList[i].size = 0.0f;
			}
		}
		
		particle.SetParticles(particleList, itemCount);
	}
	
	protected virtual void StartEffectFor(float effectDuration)
	{
		effectPlaying = true;
		
		DispatchOnCondimentInDish();
		
		PlayEffect(effectDuration);
		
		Invoke("EffectEnded", effectDuration);
		
	}
	
	protected virtual void PlayEffect(float effectDuration)
	{
		PlaySound();
		
		particle.Play();
	}
	
	protected virtual void EffectEnded()
	{
		StopSound();
		
		particle.Stop();
		
		effectPlaying = false;
		
	}
	
	void PlaySound()
	{
		// The sound is the first AudioSource found in this hierarchy. If there is none, only a log
		// line is written.
		if(GetComponentInChildren<AudioSource>() != null)
		{
			GetComponentInChildren<AudioSource>().Play();
		}
		else
		{
			Debug.Log (gameObject.name + " doesnt have sounds");
		}
	}
	
	void StopSound()
	{
		if(GetComponentInChildren<AudioSource>() != null)
		{
			GetComponentInChildren<AudioSource>().Stop();
		}
		else
		{
			Debug.Log (gameObject.name + " doesnt have sounds");
		}
	}
}
