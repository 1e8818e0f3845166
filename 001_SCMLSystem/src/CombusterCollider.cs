/*
 * Damaging zone for any player who enters without an energy boost. The side relative to the parent
 * picks the result: right gives kill_trip with (240, 300), left gives kill_crash with (-240, 300).
 */
using UnityEngine;

public class CombusterCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player" && !StatePlayer.IsEnergyBoosted){
			if(other.transform.position.x > transform.parent.position.x){
				other.GetComponent<CharacterManager>().applyDamage("kill_trip", new Vector2(240, 300));
			}else{
				other.GetComponent<CharacterManager>().applyDamage("kill_crash", new Vector2(-240, 300));
			}
		}
	}
}
