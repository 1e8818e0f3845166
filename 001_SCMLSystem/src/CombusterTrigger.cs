/*
 * One-shot trigger: when the player enters, it plays the body's animation and then destroys
 * itself.
 */
using UnityEngine;

public class CombusterTrigger : MonoBehaviour {
	public Transform CombusterBody;

	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player"){
			CombusterBody.animation.Play();
			Destroy(gameObject);
		}
	}
}
