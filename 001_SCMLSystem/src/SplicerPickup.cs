/*
 * Gives the touching player a splicer through CharacterManager.deploySplicer unless one is active,
 * then hides itself. Uncollected copies vanish while it is active, and all copies vanish during an
 * energy boost.
 */
using UnityEngine;

public class SplicerPickup : MonoBehaviour {
	
	private bool _isplaying;
	
	private void Update () {
		if(StatePlayer.SplicerFlag && !_isplaying || StatePlayer.IsEnergyBoosted) {
			Destroy(gameObject);	
		}
	}
	
	private void OnTriggerEnter2D (Collider2D other) {
		if(other.tag == "Player" && !StatePlayer.SplicerFlag && StatePlayer.Enable) {
			_isplaying = true;
			collider2D.enabled = false;
			renderer.enabled = false;
			transform.GetChild(0).renderer.enabled = false;
			
			other.GetComponent<CharacterManager>().deploySplicer();
		}
	}
}
