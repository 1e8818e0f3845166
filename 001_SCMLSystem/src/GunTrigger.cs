/*
 * One-shot trigger: the first Player collider to enter fires the parent's GunBehaviour, and the
 * trigger then destroys itself.
 */
using UnityEngine;

public class GunTrigger : MonoBehaviour {
	
	private GunBehaviour _gun;
	
	private void Awake() {
		this._gun = this.transform.parent.GetComponent<GunBehaviour>();
	}
	
	private void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player") {
			this._gun.fire();
			Destroy(this.gameObject);
		}
	}

}
