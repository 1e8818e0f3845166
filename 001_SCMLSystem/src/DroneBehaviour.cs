/*
 * Drone that stays invisible, with its animator off, until fire is called. fire releases it from
 * its parent, enables the animator and renderer, and destroys it 3 s later. Until then, Update
 * copies the game camera's x each frame so the drone follows the view horizontally.
 */
using UnityEngine;

public class DroneBehaviour : MonoBehaviour
{
	public Transform DroneRenderer;
	private Animator _animator;
	private bool _moveflag;
	
	private void Awake() {
		this._animator = this.transform.GetComponent<Animator>();
		this._animator.enabled = false;
		this.DroneRenderer.renderer.enabled = false;
	}

	private void Update() {
		if(this._moveflag) {
			Vector3 temp = this.transform.position;
			temp.x = GameManager.GameCamera.transform.position.x;
			this.transform.position = temp;
		}
	}
	
	public void fire() {
		this._moveflag = true;
		// Unparenting stops the former parent from moving the drone while it tracks the camera.
		this.transform.parent = null;
		this._animator.enabled = true;
		this.DroneRenderer.renderer.enabled = true;
		this.Invoke("destroyDrone", 3f);
	}
	
	private void destroyDrone() {
		Destroy(this.transform.gameObject);
	}
}
