using UnityEngine;

/// <summary>
/// Biogel coin: collected by the player, the muncher or the muncher's range; two while the
/// splicer runs.
/// </summary>
public class BiogelPickup : MonoBehaviour {
	
	// Two of the player's colliders can touch it in one frame, before Destroy takes effect.
	private bool _collected;
	
	private void OnTriggerEnter2D (Collider2D other) {
		int id = other.gameObject.GetInstanceID();
		if(!_collected && (other.tag == "Player" || id == StatePlayer.MuncherID || id == StatePlayer.MuncherRangeID)) {
			_collected = true;
			StatePlayer.Coin += StatePlayer.SplicerFlag ? 2 : 1;
			GameManager.GameCamera.GetComponent<GameSoundManager>().playBiogelSFX();
			Destroy(gameObject);
		}
	}
}
