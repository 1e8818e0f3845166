/*
 * Gives the touching player energy through CharacterManager, plays the item sound, then turns off
 * its collider and renderers and destroys itself one second later. While the player is energy
 * boosted, Update removes it at once.
 */
using UnityEngine;

public class EnergyPickup : MonoBehaviour {
	
	private void Update () {
		if(StatePlayer.IsEnergyBoosted) {
			Destroy(gameObject);	
		}
	}
	
	private void OnTriggerEnter2D (Collider2D other) {
		if(other.tag == "Player" && StatePlayer.Enable) {
			if(!StatePlayer.IsEnergyBoosted || StatePlayer.CurrentEnergy >= StatePlayer.MaxEnergy) {
				other.GetComponent<CharacterManager>().addEnergy(StatePlayer.EnergyAmount.Value);
			}
			
			GameManager.GameCamera.GetComponent<GameSoundManager>().playItemSFX();
			collider2D.enabled = false;
			renderer.enabled = false;
			transform.GetChild(0).renderer.enabled = false;
			Invoke("destroyThis", 1f);
		}
	}
	
	private void destroyThis () {
		Destroy(transform.gameObject);	
	}
}
