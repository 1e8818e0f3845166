/*
 * One-shot mine. Player entry spawns the explosion at z -3, damages a player who has no boost, and
 * destroys the mine.
 */
using UnityEngine;

public class MineTrigger : MonoBehaviour {
	public Transform ParticleTemplate;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player"){
			Vector3 vec = transform.position;
			vec.z = -3;
			Instantiate(ParticleTemplate, vec, ParticleTemplate.rotation);
			if(!StatePlayer.IsEnergyBoosted){
				// Right of the mine gives kill_trip with (470, 300); left gives kill_crash with
				// (-470, 400).
				if(other.transform.position.x > transform.position.x){
					other.GetComponent<CharacterManager>().applyDamage("kill_trip", new Vector2(470, 300));
				}else{
					other.GetComponent<CharacterManager>().applyDamage("kill_crash", new Vector2(-470, 400));
				}
			}
			Destroy(gameObject);
		}
	}
}
