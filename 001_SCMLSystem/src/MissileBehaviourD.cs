/*
 * A missile that flies toward Destination after launch and uses the DangerObject UI as its
 * warning. Awake aims it, Update moves it forward while it is Launching, and OnTriggerEnter2D ends
 * the flight. Hitting the player explodes the missile and damages the player once. Hitting
 * Destination or a DestructableObject explodes it, leaves an enlarged blast collider, and destroys
 * the parent after ColliderTime.
 */
using UnityEngine;

public class MissileBehaviourD : MissileBehaviour {
	private Transform _trail;
	/// <summary>
	/// Only Launching moves the missile. In Arrived, a player entering the leftover blast collider
	/// is still damaged.
	/// </summary>
	private MissileState _state;

	void Awake () {
		_trail = transform.GetChild(0);
		_trail.particleSystem.Stop();
		// Exactly level with the target, the missile yaws to face right (0) or left (180).
		// Otherwise it rotates toward the target, and when heading left it is flipped vertically
		// so the sprite is not upside down.
		if(transform.position.y == Destination.position.y){
			if(transform.position.x < Destination.position.x){
				transform.rotation = Quaternion.Euler(0, 0, 0);
			}else{
				transform.rotation = Quaternion.Euler(0, 180, 0);
			}
		}else{
			if(transform.position.x >Destination.position.x){
				transform.localScale = new Vector3 (transform.localScale.x, -transform.localScale.y, transform.localScale.z);
			}
				transform.rotation = Quaternion.FromToRotation(transform.right, Destination.position-transform.position);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(_state == MissileState.Launching){
			transform.Translate(Vector3.right * Time.deltaTime * Speed);
		}
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		// UnityEngine.Object converts to bool as true only when the component exists.
		bool ismissile = (bool)other.GetComponent<DestructableObject>();
		if(other.tag == "Player"){
			if(_state == MissileState.Launching){
				_state = MissileState.Arrived;
				_trail.particleSystem.Stop();
				Instantiate(ExplosionTemplate, transform.position, ExplosionTemplate.rotation);
				GetComponent<SpriteRenderer>().enabled = false;
				impactPlayer(other.transform);
			}else if(_state == MissileState.Arrived){
				impactPlayer(other.transform);
			}
			// The target marker and the warning UI are hidden once the player is reached.
			Destination.gameObject.SetActive(false);
			if(GetComponent<DangerObject>().UIDanger != null)
				GetComponent<DangerObject>().UIDanger.hide();
			
		}else if(other.gameObject.GetInstanceID() == Destination.gameObject.GetInstanceID() || ismissile){
			if(ismissile) other.GetComponent<DestructableObject>().Destruct();
			_state = MissileState.Arrived;
			_trail.particleSystem.Stop();
			Instantiate(ExplosionTemplate, transform.position, ExplosionTemplate.rotation);
			GetComponent<SpriteRenderer>().enabled = false;
			// Rotated and scaled to 2 so the still-enabled collider works as a blast area until
			// destroyThis runs.
			transform.eulerAngles = new Vector3(0, 0, -90);
			transform.localScale = new Vector3(2, 2, 1);
			GetComponent<DangerObject>().UIDanger.hide();
			Destination.gameObject.SetActive(false);
			Invoke("destroyThis", ColliderTime);
		}
	}

	private void impactPlayer(Transform player){
		if(!StatePlayer.IsEnergyBoosted){
			if(player.position.x > transform.position.x){
				player.GetComponent<CharacterManager>().applyDamage("kill_trip", new Vector2(470, 330));
			}else{
				player.GetComponent<CharacterManager>().applyDamage("kill_crash", new Vector2(-470, 340));
			}
		}
		// The collider goes off after one impact, so the missile cannot damage the player twice.
		collider2D.enabled = false;

	}

	private void destroyThis(){
		Destroy(transform.parent.gameObject);
	}
	public override void launch(){
		_state = MissileState.Launching;
		_trail.particleSystem.Play();
		// spawnDangerUI has to run before UIDanger is used. FixedPosition is false here, whereas
		// the feet pin their warning.
		GetComponent<DangerObject>().spawnDangerUI();
		GetComponent<DangerObject>().UIDanger.FixedPosition = false;
		GetComponent<DangerObject>().UIDanger.show();
	}
}
