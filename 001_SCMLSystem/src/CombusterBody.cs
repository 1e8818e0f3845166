/*
 * When the player enters, a player with a boost or a shield stops the animation, disables the
 * floor, leaves particles at z -7 and destroys the parent. An invulnerable player only turns both
 * colliders off.
 */
using UnityEngine;

public class CombusterBody : MonoBehaviour {
	public Transform CombusterParticle;
	public Transform CombusterFloor;

	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player"){
			if(StatePlayer.IsEnergyBoosted || StatePlayer.CurrentShield > 0){
				CombusterFloor.collider2D.enabled = false;
				animation.Stop();
				Instantiate (CombusterParticle, new Vector3(transform.position.x, transform.position.y, -7), CombusterParticle.rotation);
				Destroy(transform.parent.gameObject);
			}else if(StatePlayer.IsInvulnerable){
				CombusterFloor.collider2D.enabled = false;
				collider2D.enabled = false;
			}
		}
	}
}
