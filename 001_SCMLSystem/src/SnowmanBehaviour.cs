/*
 * Snowman obstacle that reacts to the player only while StatePlayer.Enable is set. Hitting it from
 * above its PopPoint, with the runner's State above 0, bounces the player with no damage.
 * Otherwise an energy boost shatters it into particles, again with no damage. Without a boost the
 * player always takes damage, and the snowman shatters if a shield is up or pops if not.
 */
using UnityEngine;

public class SnowmanBehaviour : MonoBehaviour
{
	public Transform ParticleTemplate;
	public Transform PopPoint;
	[HideInInspector]
	public Animator Animator;
	
	#region START :
	private void Awake(){
		this.Animator = this.GetComponent<Animator>();
	}

	#endregion
	
	#region FIXED UPDATE :
	#endregion
	
	#region UPDATE :
	private void Update() {
		
	}
	
	#endregion
	
	#region ON TRIGGER :
	private void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player"){
			if(StatePlayer.Enable){
				if(other.transform.position.y > this.PopPoint.position.y && (int)other.GetComponent<RunnerController>().State > 0){
					// Speed is capped only when above the limit for the current mode: EnergySpeed
					// when boosted, CharacterSpeed otherwise. Slower players keep their speed
					// before the bounce.
					if(other.rigidbody2D.velocity.x > StatePlayer.EnergySpeed && StatePlayer.IsEnergyBoosted)
						other.GetComponent<RunnerController>().setSpeed(StatePlayer.EnergySpeed);
					else if(other.rigidbody2D.velocity.x > StatePlayer.CharacterSpeed && !StatePlayer.IsEnergyBoosted)
						other.GetComponent<RunnerController>().setSpeed(StatePlayer.CharacterSpeed);
						
					other.GetComponent<RunnerController>().jump(400f);
					
					// Disabling the collider prevents a second trigger while "pop" plays.
					this.collider2D.enabled = false;
					this.Animator.Play("pop");
				}
				else if(StatePlayer.IsEnergyBoosted){
					// Without a ParticleTemplate, the boosted hit leaves the snowman active with
					// its collider on.
					if(this.ParticleTemplate != null) {
						Instantiate(this.ParticleTemplate, new Vector3(this.transform.position.x, this.transform.position.y, -7f), this.ParticleTemplate.rotation);
						this.gameObject.SetActive(false);
					}
				}
				else{
					if(StatePlayer.CurrentShield > 0){
						if(this.ParticleTemplate != null){
							Instantiate(this.ParticleTemplate, new Vector3(this.transform.position.x, this.transform.position.y, -7f), this.ParticleTemplate.rotation);
							this.gameObject.SetActive(false);
						}
					}
					else{
						this.collider2D.enabled = false;
						this.Animator.Play("pop");
					}
					// The (-330, 230) knockback is applied whether the snowman shattered or
					// popped.
					other.GetComponent<CharacterManager>().applyDamage("kill_crash", new Vector2(-330f, 230f));
				}
			}
		}
	}
	#endregion
}
