/*
 * On player touch, while fewer than four machines are collected, moves the game camera's zoom and
 * offset over Interval, either back to their defaults or to the set values, then destroys itself.
 */
using UnityEngine;

public class ZoomTrigger : MonoBehaviour {
	
	public bool ResetZoom;
	public float ZoomValue;
	public Vector2 OffsetValue;
	public float Interval;
	public bool ResetOffset = true;
	
	private void OnTriggerEnter2D (Collider2D other) {
		if(other.tag == "Player" && StatePlayer.Enable && StatePlayer.MachineCount < 4) {
			
			if(ResetZoom) {
				GameManager.GameCamera.zoomToDefault(Interval);
			} else {
				GameManager.GameCamera.zoom(ZoomValue, Interval);
			}
			
			if(ResetOffset) {
				GameManager.GameCamera.offsetToDefault(Interval);
			} else {
				GameManager.GameCamera.setOffset(OffsetValue, Interval);	
			}
			
			Destroy(gameObject);
		}
	}
}
