/*
 * Shark fin or head trigger, two levels below SharkBehaviour, and active only while
 * StatePlayer.Enable is set. A boosted player destroys the shark unharmed. A shield destroys it
 * too, but the player is still damaged.
 */
using UnityEngine;

public class SharkCollider : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player" && StatePlayer.Enable ){
			if(StatePlayer.IsEnergyBoosted){
				transform.parent.parent.GetComponent<SharkBehaviour>().DestroyShark();
			}else{
				if(StatePlayer.CurrentShield > 0){
					transform.parent.parent.GetComponent<SharkBehaviour>().DestroyShark();
				}
					
				// Right of the collider gives kill_trip with (330, 230); left gives kill_crash
				// with (-330, 230).
				if(other.transform.position.x > transform.position.x){
					other.GetComponent<CharacterManager>().applyDamage("kill_trip", new Vector2(330, 230));
				}else{
					other.GetComponent<CharacterManager>().applyDamage("kill_crash", new Vector2(-330, 230));
				}
			}
		}
	}
}
