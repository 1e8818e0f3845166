/*
 * A companion that, once enabled, detaches from the player and chases PlayerPosition each frame,
 * with timed coroutines for spawning and despawning. Awake instantiates the selected muncher
 * prefab as a child and deactivates the whole object, so setEnable(true) is what brings it back.
 */
using UnityEngine;
using System.Collections;

public class MuncherBehaviour : MonoBehaviour {

	public Transform PlayerPosition;
	
	[HideInInspector]
	public Vector3 SpawnPosition;
	
	private SCMLSprite _sprite;
	private bool _enable;
	private float _speed;

	private void Awake () {
		Transform muncher = (Transform)Instantiate(StatePlayer.getMuncherObject(StatePlayer.SelectedMuncher),
																												transform.position, transform.rotation);
		muncher.parent = transform;
		_sprite = muncher.GetComponent<SCMLSprite>();
		_enable = false;
		gameObject.SetActive(false);
	}
	
	private void OnEnable () {
		// Read on every activation, so it follows the character speed at that moment, minus two.
		_speed = StatePlayer.CharacterSpeed - 2f;
	}
	
	private void Update () {
		if(_enable) {
			Vector3 newpos = Vector3.Slerp(transform.position, PlayerPosition.position, _speed * Time.deltaTime); 
			// Keeps the muncher's own depth, so only x and y follow the player.
			newpos.z = transform.position.z;
			transform.position = newpos;
		}
	}
	
	#region Getters and Setters
	
	public bool Enable {
		get {
			return _enable;
		}
	}
	
	public void setEnable (bool val) {
		if(val) {
			gameObject.SetActive(true);
			_sprite.gameObject.SetActive(false);
			StartCoroutine("spawnMuncher");
		} else {
			StartCoroutine("despawnMuncher");
		}
		_enable = val;
	}
	
	#endregion
	
	#region CoRoutines
	
	private IEnumerator spawnMuncher () {
		transform.position = SpawnPosition;
		// Unparented so it moves in world space, apart from the player.
		transform.parent = null;
		_sprite.gameObject.SetActive(true);
		_sprite.animation.Play("muncher@spawn");
		yield return new WaitForSeconds(1.2f);
		_sprite.setSpeed(1000f);
		_sprite.playAnimation("munch");
	}
	
	private IEnumerator despawnMuncher () {
		// Parented back beside the player before the despawn animation plays.
		transform.parent = PlayerPosition.parent;
		_sprite.animation.Play("muncher@despawn");
		yield return new WaitForSeconds(0.6f);
		_sprite.transform.localScale = Vector3.one;
		_sprite.playAnimation("idle");
		gameObject.SetActive(false);
	}
	
	#endregion
}
