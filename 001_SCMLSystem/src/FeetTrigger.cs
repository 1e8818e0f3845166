/*
 * Starts the feet on player entry. For longwalk only the collider is disabled, so WalkListener can
 * re-arm it; otherwise the trigger is destroyed.
 */
using UnityEngine;

public class FeetTrigger : MonoBehaviour {
	public FeetBehaviour Feet;
	void OnTriggerEnter2D (Collider2D other) {
		if(other.tag == "Player"){
			Feet.play();
			if(Feet.AnimationSprite.AnimName == "longwalk"){
				collider2D.enabled = false;
			}else{
				Destroy(gameObject);
			}
		}
	}
}
