/*
 * Solid body of the feet. Each frame it becomes a trigger while the player is boosted, so a
 * boosted player passes through, leaves particles and switches it off. A player without a boost
 * collides and is damaged.
 */
using UnityEngine;

public class FeetBody : MonoBehaviour {
	public Transform ParticleTemplate;
	

	void Awake () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(StatePlayer.IsEnergyBoosted){
			collider2D.isTrigger = true;
		}else{
			collider2D.isTrigger = false;
		}
	}
	void OnCollisionEnter2D(Collision2D coll){
		if(coll.transform.tag == "Player" && !StatePlayer.IsEnergyBoosted){
			if(coll.transform.position.x > transform.position.x){
				// Right of the body gives kill_trip with (470, 430); left gives kill_crash with
				// (-470, 440).
				coll.transform.GetComponent<CharacterManager>().applyDamage("kill_trip", new Vector2(470, 430));
			}else{
				coll.transform.GetComponent<CharacterManager>().applyDamage("kill_crash", new Vector2(-470, 440));
			}
		}
	}
	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player" && StatePlayer.IsEnergyBoosted){
			Instantiate(ParticleTemplate, transform.position, ParticleTemplate.rotation);
			collider2D.enabled = false;
		}
	}
}
