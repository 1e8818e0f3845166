/*
 * Trap gun that plays its fire animation on request and reacts to the player entering its trigger:
 * an energy-boosted player destroys the parent object with a particle effect, while a shielded or
 * invulnerable player only disables the gun's collider.
 */
using UnityEngine;

public class GunBehaviour : MonoBehaviour {
	
	public Transform DestroyParticle;
	public Transform Ground;
	
	private Animator _animator;
	
	// Use this for initialization
	private void Awake () 
	{
		_animator = GetComponent<Animator>();
	}
	
	public void fire() 
	{
		_animator.Play("trapGun@fire");
	}
	
	private void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "Player")
		{
			// The ground collider is switched off on every player contact, before the state
			// checks, so it happens even when neither branch runs.
			Ground.collider2D.enabled = false;
			if(StatePlayer.IsEnergyBoosted)//kill it
			{
				_animator.Play("trapGun@idle");
				Instantiate(DestroyParticle, new Vector3(transform.position.x, transform.position.y, -7f), DestroyParticle.rotation);
				Destroy(transform.parent.gameObject);
			}
			else if(StatePlayer.CurrentShield > 0 || StatePlayer.IsInvulnerable)
			{
				collider2D.enabled = false;
			}
		}
	}
}
