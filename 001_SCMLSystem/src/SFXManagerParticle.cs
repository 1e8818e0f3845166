using UnityEngine;

public class SFXManagerParticle : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Plays the object's AudioSource once when the particle is spawned, if sound effects are
		// enabled.
		if(PlayerData.EnableSFX){
			AudioSource ad = GetComponent<AudioSource>();
			ad.Play();
		}
	}
}
