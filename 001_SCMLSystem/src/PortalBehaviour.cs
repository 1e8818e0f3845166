/*
 * Portal trigger that, when an enabled player enters, centres the camera on the portal and passes
 * it to the player's character for movement.
 */
using UnityEngine;

public class PortalBehaviour : MonoBehaviour {
	[HideInInspector]public Animator animator;
	public PortalBehaviour() {}

	// Use this for initialization
	void Awake () {
		animator = GetComponent<Animator>();
	}

	void OnTriggerEnter2D(Collider2D coll) {
		if(coll.tag == "Player" && StatePlayer.Enable) {
			GameManager.GameCamera.setOffset(Vector2.zero, 0.25f);
			GameManager.GameCamera.initFollow(transform);
			coll.GetComponent<CharacterManager>().applyPortalMovement(this);
			// Turning off the collider stops this portal from triggering again.
			collider2D.enabled = false;
		}
	}
}
