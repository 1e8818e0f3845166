/*
 * Laser trigger that kills the player with "kill_crash" and a (-200, 200) knockback. Under energy
 * boost or invulnerability it instead disables its own collider and deals no hit.
 */
using UnityEngine;

public class DroneLaser : MonoBehaviour {

	private void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Player") {
			if (StatePlayer.IsEnergyBoosted || StatePlayer.IsInvulnerable) {
				this.collider2D.enabled = false;
			}
			else {
				other.GetComponent<CharacterManager>().applyDamage("kill_crash", new Vector2(-200f, 200f));
			}
		}
	}
}
