/*
 * A missile with its own warning marker, instantiated from DangerTemplate under DangerPosition.
 * launch starts movement, the trail and the marker. Awake aims the missile along x, or rotates it
 * toward Destination, and flips it vertically when it heads left. Touching the player stops it
 * with an explosion and damage. Touching Destination or another DestructableObject also leaves a
 * blast collider, then destroys the parent after ColliderTime. Each ending hides the marker and
 * the destination.
 */
using UnityEngine;

public class MissileBehaviourS : MissileBehaviour {
	public Transform DangerTemplate;
	public Transform DangerPosition;
	/// <summary>
	/// Marker instance created by showDanger and hidden by destroyDanger.
	/// </summary>
	private Transform _danger;
	private Transform _trail;
	/// <summary>
	/// Launching makes Update move the missile along its local right at Speed per second; Arrived
	/// stops it.
	/// </summary>
	private MissileState _state;
	

	void Awake () {
		_trail = transform.GetChild(0);
		_trail.particleSystem.Stop();
	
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
				// FromToRotation maps the current local right onto the vector toward the target.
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
		// True only when the other collider carries a DestructableObject, which is then destructed
		// too.
		bool ismissile = (bool)other.GetComponent<DestructableObject>();
		if(other.tag == "Player"){
			// A launching missile explodes and hides its sprite before damaging the player. An
			// already arrived one only damages.
			if(_state == MissileState.Launching){
				_state = MissileState.Arrived;
				_trail.particleSystem.Stop();
				Instantiate(ExplosionTemplate, transform.position, ExplosionTemplate.rotation);
				GetComponent<SpriteRenderer>().enabled = false;
				impactPlayer(other.transform);
			}else if(_state == MissileState.Arrived){
				impactPlayer(other.transform);
			}

			Destination.gameObject.SetActive(false);
			destroyDanger();
			
		}else if(other.gameObject.GetInstanceID() == Destination.gameObject.GetInstanceID() || ismissile){
			if(ismissile) other.GetComponent<DestructableObject>().Destruct();
			_state = MissileState.Arrived;
			_trail.particleSystem.Stop();
			Instantiate(ExplosionTemplate, transform.position, ExplosionTemplate.rotation);
			GetComponent<SpriteRenderer>().enabled = false;
			// Pointing down and doubled in size, the remaining collider covers the blast until
			// destroyThis.
			transform.eulerAngles = new Vector3(0, 0, -90);
			transform.localScale = new Vector3(2, 2, 1);
			destroyDanger();
			Destination.gameObject.SetActive(false);
			// The delay lets the blast collider hit a player before the parent is removed.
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
		// The collider is turned off after the hit, so later contacts skip this missile.
		collider2D.enabled = false;

	}
	private void destroyThis(){
		Destroy(transform.parent.gameObject);
	}
	public override void launch(){
		_state = MissileState.Launching;
		_trail.particleSystem.Play();
		showDanger();
	}

	public void showDanger(){
		// The marker is parented to DangerPosition so it follows that transform.
		_danger = Instantiate(DangerTemplate, DangerPosition.position, DangerPosition.rotation) as Transform;
		_danger.parent = DangerPosition.transform;
	}
	public void destroyDanger(){
		// _danger is set only in showDanger: a pre-enabled missile touched before launch has none.
		if(_danger != null)
			_danger.gameObject.SetActive(false);
	}
}
