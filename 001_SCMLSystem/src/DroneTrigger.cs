/*
 * One-shot trigger: the first Player collider to enter fires the parent's DroneBehaviour, and the
 * trigger then destroys itself.
 */
using UnityEngine;

public class DroneTrigger : MonoBehaviour {

	private DroneBehaviour _drone;

	private void Awake() {
		this._drone = this.transform.parent.GetComponent<DroneBehaviour>();
	}
	
	private void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player") {
			this._drone.fire();
			Destroy(this.gameObject);
		}
	}
}
