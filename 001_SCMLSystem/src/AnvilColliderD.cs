/*
 * Anvil variant that reacts to colliding with the player while StatePlayer is enabled: an
 * energy-boosted player breaks the anvil, a shielded player also breaks it, and otherwise the
 * player is damaged with knockback away from the anvil. Touching ground spawns a landing effect
 * only once.
 */
using UnityEngine;

public class AnvilColliderD : AnvilCollider 
{
	private bool _particleflag = false;
	public AnvilColliderD ()
	{

	}
	private void OnCollisionEnter2D(Collision2D coll){
		if (coll.transform.tag == "Player" && StatePlayer.Enable) {	
			if(StatePlayer.IsEnergyBoosted) {
				Instantiate (ParticleTemplate, new Vector3 (this.transform.position.x, this.transform.position.y, -7), Quaternion.identity);
				this.transform.parent.gameObject.SetActive(false);
			}
			else 
			{
				// With a shield the anvil is hidden, and the damage below still runs.
				if(StatePlayer.CurrentShield>0)
				{
					Instantiate (ParticleTemplate, new Vector3 (this.transform.position.x, this.transform.position.y, -7), Quaternion.identity);
					this.transform.parent.gameObject.SetActive(false);
				}
				// A player to the right is knocked right (470,330), otherwise left (-470,340).
				if(coll.transform.position.x>this.transform.position.x)
				{
					
					coll.transform.GetComponent<CharacterManager>().applyDamage("kill_trip",new Vector2(470,330));
				}
				else
				{
					coll.transform.GetComponent<CharacterManager>().applyDamage("kill_crash",new Vector2(-470,340));
				}
			}
			return;
		}
		if (coll.transform.tag == "Ground" && !_particleflag) {
			// The flag blocks any later landing particles.
			_particleflag = true;
			Instantiate(LandParticleTemplate, this.transform.position, LandParticleTemplate.rotation);
			return;
		}

	}
	/// <summary>
	/// Activates the anvil and shows its danger warning UI.
	/// </summary>
	public override void dropAnvil(){
		this.gameObject.SetActive (true);
		this.GetComponent<DangerObject> ().spawnDangerUI ();
		this.GetComponent<DangerObject> ().UIDanger.show ();
		}
}
