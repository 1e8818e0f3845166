/*
 * Turns a dropped anvil into a one-time hazard. dropAnvil activates it and places a warning marker
 * under DangerPosition. Touching the player, or first touching the ground, hides that marker. A
 * player with an energy boost, or with a shield, shatters the anvil into particles and hides its
 * parent object. Any player without a boost is then damaged, even when the shield also shattered
 * the anvil. A Destructor trigger shatters the anvil as well.
 */
using UnityEngine;

public class AnvilColliderS : AnvilCollider {
	public Transform DangerPosition;
	public Transform DangerTemplate;
	private Transform _danger;
	private bool _particleflag;

	/// <summary>
	/// _particleflag means the anvil has already landed. An invulnerable player makes a landed
	/// anvil inert (collider off, kinematic body), while a falling anvil only becomes a trigger.
	/// </summary>
	private void OnCollisionEnter2D(Collision2D coll){
		if(coll.transform.tag == "Player" && StatePlayer.Enable){
			if(StatePlayer.IsEnergyBoosted){
				Instantiate(ParticleTemplate, new Vector3(transform.position.x, transform.position.y, -7), ParticleTemplate.rotation);
				transform.parent.gameObject.SetActive(false);
			}else{
				if(StatePlayer.CurrentShield > 0){
					Instantiate(ParticleTemplate, new Vector3(transform.position.x, transform.position.y, -7), ParticleTemplate.rotation);
					transform.parent.gameObject.SetActive(false);
				}else if(StatePlayer.IsInvulnerable){
					if(_particleflag){
						collider2D.enabled = false;
						rigidbody2D.isKinematic = true;
					}else{
						collider2D.isTrigger = true;
					}
				}
				
				// A player right of the anvil gets kill_trip with a push of (470, 330); a player
				// on the left gets kill_crash with (-470, 340).
				if(coll.transform.position.x > transform.position.x){
					coll.transform.GetComponent<CharacterManager>().applyDamage("kill_trip", new Vector2(470, 330));
				}else{
					coll.transform.GetComponent<CharacterManager>().applyDamage("kill_crash", new Vector2(-470, 340));
				}
			}
			destroyDanger();
		}else if(coll.transform.tag == "Ground" && !_particleflag ){
			// The flag is set first, so later ground contacts skip the dust and the sound.
			_particleflag = true;
			Instantiate(LandParticleTemplate, transform.position, LandParticleTemplate.rotation);
			if(PlayerData.EnableSFX) GetComponent<AudioSource>().Play();
			destroyDanger();
		}
	}
	private void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Destructor"){
			Instantiate(ParticleTemplate, new Vector3(transform.position.x, transform.position.y, -7), ParticleTemplate.rotation);
			transform.parent.gameObject.SetActive(false);
		}
	}

	public override void dropAnvil(){
		gameObject.SetActive(true);
		showDanger();
	}

	private void showDanger(){
		_danger = Instantiate(DangerTemplate, DangerPosition.position, DangerPosition.rotation) as Transform;
		_danger.parent = DangerPosition.transform;
	}
	private void destroyDanger(){
		_danger.gameObject.SetActive(false);
	}
}
