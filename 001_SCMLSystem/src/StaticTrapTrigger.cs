/*
 * Static trap that reacts when the player enters its trigger. An energy boost breaks it into
 * particles and hides its Ground object without damage. Otherwise a shield breaks it the same way
 * and invulnerability only hides Ground, and in both cases damage still follows. Afterwards the
 * collider stays on unless DeactivateCollider is set.
 */
using UnityEngine;

public class StaticTrapTrigger : MonoBehaviour {
	public Transform TripLimit;
	public Transform ParticleTemplate;
	public Transform Ground;
	public bool DeactivateCollider;
	
	#region START :
	#endregion

	#region FIXED UPDATE :
	#endregion
		
	#region UPDATE :
	#endregion

	#region ON TRIGGER :
	private void OnTriggerEnter2D(Collider2D other){
		if(other.tag == "Player"){
			if(StatePlayer.IsEnergyBoosted){
				if(this.ParticleTemplate != null) {
					Instantiate(this.ParticleTemplate, new Vector3(this.transform.position.x, this.transform.position.y, -7f), this.ParticleTemplate.rotation);	
					this.gameObject.SetActive(false);
				}
				// Ground is hidden even when there is no ParticleTemplate.
				if(this.Ground != null)
					this.Ground.gameObject.SetActive(false);
			}
			else{
				if(StatePlayer.CurrentShield > 0){
					if(this.ParticleTemplate != null){
						Instantiate(this.ParticleTemplate, new Vector3(this.transform.position.x, this.transform.position.y, -7f), this.ParticleTemplate.rotation);	
						this.gameObject.SetActive(false);
					}
					if(this.Ground != null)
						this.Ground.gameObject.SetActive(false);
				}
				else if(StatePlayer.IsInvulnerable){
					if(this.Ground != null) {
						this.Ground.gameObject.SetActive(false);
					}
				}
				
				// A player above TripLimit is tripped forward with (350, 230). A player at or
				// below it crashes backward with (-330, 230).
				if(other.transform.position.y > TripLimit.position.y)
					other.GetComponent<CharacterManager>().applyDamage("kill_trip", new Vector2(350f, 230f));
				else 
					other.GetComponent<CharacterManager>().applyDamage("kill_crash", new Vector2(-330f, 230f));
				
			}
			// Enabled = !DeactivateCollider, so a set flag stops the trap from triggering again.
			this.collider2D.enabled = !this.DeactivateCollider;
		}
	}
	#endregion

	#region PRIVATE METHOD :
	#endregion
}
