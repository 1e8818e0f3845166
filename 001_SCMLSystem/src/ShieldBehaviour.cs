using UnityEngine;
using System.Collections;

/// <summary>
/// Shield around the player. CharacterManager only reports hits, so each hit takes its point here;
/// the last point ends the shield at once. On timeout, despawn() flashes it and then ends the
/// invulnerability that CharacterManager set for the flash.
/// </summary>
public class ShieldBehaviour : MonoBehaviour {
	
	public float FlashTime = 1.5f;
	
	private bool _despawning;
	
	/// <summary>
	/// One hit. last is true when this hit uses the last point; the callers that end the shield for
	/// good (death, supercharge, warp) pass true too.
	/// </summary>
	public void playShieldParticle (bool last) {
		// A despawning shield has no point left and ends after its flash.
		if(_despawning)
			return;
		
		StatePlayer.CurrentShield--;
		if(last) {
			StatePlayer.CurrentShield = 0;
			Destroy(gameObject);
		}
	}
	
	public void despawn () {
		_despawning = true;
		StatePlayer.CurrentShield = 0;
		StartCoroutine("flash");
	}
	
	private IEnumerator flash () {
		Renderer shield = renderer;
		for(float t = 0f; t < FlashTime; t += 0.2f) {
			if(shield != null) shield.enabled = false;
			yield return new WaitForSeconds(0.1f);
			if(shield != null) shield.enabled = true;
			yield return new WaitForSeconds(0.1f);
		}
		StatePlayer.IsInvulnerable = false;
		Destroy(gameObject);
	}
}
