using UnityEngine;

/// <summary>
/// Splicer helper that follows the player while the splicer runs, like MuncherBehaviour. Must be
/// active in the player prefab: Awake keeps the player and hides it until setEnable(true).
/// </summary>
public class SplicerBehaviour : MonoBehaviour {
	
	public Vector3 Offset = new Vector3(-1f, 1.5f, 0f);
	
	[HideInInspector]
	public Vector3 SpawnPosition;
	
	private Transform _player;
	private bool _enable;
	private float _speed;
	
	private void Awake () {
		_player = transform.parent;
		_enable = false;
		gameObject.SetActive(false);
	}
	
	private void Update () {
		if(_enable) {
			Vector3 newpos = Vector3.Slerp(transform.position, _player.position + Offset, _speed * Time.deltaTime);
			newpos.z = transform.position.z;
			transform.position = newpos;
		}
	}
	
	/// <summary>
	/// Spawned at SpawnPosition and unparented so it trails the player; put back and hidden on
	/// disable.
	/// </summary>
	public void setEnable (bool val) {
		if(val) {
			gameObject.SetActive(true);
			_speed = StatePlayer.CharacterSpeed - 2f;
			transform.position = SpawnPosition;
			transform.parent = null;
		} else {
			transform.parent = _player;
			gameObject.SetActive(false);
		}
		_enable = val;
	}
}
