/*
 * Deploys a shield on the touching player through CharacterManager only when no shield remains,
 * then hides itself. Uncollected copies vanish while a shield is up, and all copies vanish once
 * energy is boosted.
 */
using UnityEngine;

public class ShieldPickup : MonoBehaviour {
	
	private bool _isplaying;
	
	private void Start () {}
	
	private void Update () {
		if(StatePlayer.CurrentShield > 0 && !_isplaying || StatePlayer.IsEnergyBoosted) {
			Destroy(gameObject);	
		}
	}
	
	private void OnTriggerEnter2D (Collider2D other) {
		if(other.tag == "Player" && StatePlayer.CurrentShield <= 0 && StatePlayer.Enable) {
			_isplaying = true;
			collider2D.enabled = false;
			
			renderer.enabled = false;
			transform.GetChild(0).renderer.enabled = false;
			
			other.GetComponent<CharacterManager>().deployShield();
		}
	}
}
