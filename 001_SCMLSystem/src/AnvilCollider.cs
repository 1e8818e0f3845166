/*
 * Base anvil component holding two particle prefabs and an empty, overridable drop hook.
 */
using UnityEngine;
 
public class AnvilCollider : MonoBehaviour 
{
	public Transform ParticleTemplate;
	public Transform LandParticleTemplate;
	public AnvilCollider ()
	{

	}
	public virtual void dropAnvil()
	{
		
	}
}
