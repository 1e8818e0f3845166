using UnityEngine;

/// <summary>
/// Warp-zone decor. WarpzoneCamera puts it at the warp camera when the zone opens; it then follows
/// the camera at Parallax of the camera's speed, so it drifts slowly behind. resetPosition() starts
/// the follow afresh.
/// </summary>
public class WarpProperties : MonoBehaviour {
	
	public float Parallax = 0.8f;
	
	private float _lastx;
	private bool _following;
	
	public void resetPosition () {
		_following = false;
	}
	
	private void LateUpdate () {
		float camx = GameManager.WarpCamera.transform.position.x;
		if(_following) {
			Vector3 pos = transform.position;
			pos.x += (camx - _lastx) * Parallax;
			transform.position = pos;
		}
		_lastx = camx;
		_following = true;
	}
}
