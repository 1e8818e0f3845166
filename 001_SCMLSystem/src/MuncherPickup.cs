/*
 * Gives the touching player a muncher through CharacterManager.deployMuncher unless one is
 * munching, then hides itself. Uncollected copies vanish while munching, and all copies vanish
 * once energy is boosted.
 */
using UnityEngine;

public class MuncherPickup : MonoBehaviour {
	
	private bool _isplaying;
	
	private void Start () {
	
	}
	
	private void Update () {
		if(StatePlayer.IsMunching && !_isplaying || StatePlayer.IsEnergyBoosted) {
			Destroy(gameObject);	
		}
	}
	
	private void OnTriggerEnter2D (Collider2D other) {
		if(other.tag == "Player" && !StatePlayer.IsMunching && StatePlayer.Enable) {
			_isplaying = true;
			collider2D.enabled = false;
			renderer.enabled = false;
			transform.GetChild(0).renderer.enabled = false;
			
			other.GetComponent<CharacterManager>().deployMuncher();
		}
	}
}
