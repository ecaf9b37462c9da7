/*
 * Keeps this object at the skinned mesh's root bone every frame. When fired, it detaches and plays
 * its child particle effects, shrinks the bone object and destroys itself.
 */
using UnityEngine;

public class Firecracker : MonoBehaviour
{
	private ParticleSystem[] explodeEffects;
	private GameObject cracker;
	
	private void Awake()
	{
		explodeEffects = GetComponentsInChildren<ParticleSystem>();
		cracker = GetComponent<SkinnedMeshRenderer>().rootBone.gameObject;
	}
	
	private void Update()
	{
		transform.position = cracker.transform.position;
	}
	
	public void Fire()
	{
		foreach (ParticleSystem system in explodeEffects)
		{
			// Reparenting lets the effects outlive this object, which is destroyed after 0.1
			// seconds; each effect is destroyed after 2.
			system.transform.parent = transform.parent;	
			system.Play();
			Destroy(system.gameObject, 2f);
		}	
		
		Destroy(gameObject, 0.1f);
		LeanTween.scale(cracker, Vector3.zero, 0.1f);
	}
}
