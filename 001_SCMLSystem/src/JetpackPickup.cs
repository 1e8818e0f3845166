/*
 * Gives the touching player a jetpack through CharacterManager.deployJetpack unless one is already
 * active, then hides itself. Uncollected copies vanish once a jetpack is active, and all copies
 * vanish during an energy boost.
 */
using UnityEngine;

public class JetpackPickup : MonoBehaviour {
	
	private bool _isplaying;
	
	private void Update () {
		if(StatePlayer.JetpackFlag && !_isplaying || StatePlayer.IsEnergyBoosted) {
			Destroy(gameObject);	
		}
	}
	
	private void OnTriggerEnter2D (Collider2D other) {
		if(other.tag == "Player" && !StatePlayer.JetpackFlag && StatePlayer.Enable) {
			_isplaying = true;
			collider2D.enabled = false;
			renderer.enabled = false;
			transform.GetChild(0).renderer.enabled = false;
			
			other.GetComponent<CharacterManager>().deployJetpack();
		}
	}
}
