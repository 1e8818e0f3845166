/*
 * Runs the camera side of entering and leaving a warp zone. warpZoneMode(true) enables this camera
 * at the game camera's position and starts spawn, which follows the player on x and plays a
 * transition. It then switches to a short far clip plane and waits for the warp and map managers
 * to lay out blocks before putting the runner in warp mode. warpZoneMode(false) resets player
 * state, shows the warp UI and starts despawn, which eases camera and player y onto the first map
 * block and waits for the player to advance 20 units. Despawn then hands control back to
 * GameCamera and restores its offset and zoom.
 */
using UnityEngine;
using System.Collections;

public class WarpzoneCamera : MonoBehaviour
{
	private enum WarpCamMode {WarpZone, World}

	public WarpProperties WarpProp;
	public GUIFrame UIFrame;
	public float OffsetX;
	private Animator _animator;
	private bool _followflag;
	private WarpCamMode _mode;
	private float _offset;
	private bool _adjustcamflag;
	private bool _adjustcharaflag;

	private void Awake ()
	{
		_animator = GetComponent<Animator> ();
		// The camera starts disabled with its children inactive until warpZoneMode(true).
		camera.enabled = false;
		setMode (WarpCamMode.World);
		setChildren (false);
		GameManager.WarpCamera = this;
	}

	public void resetFlag ()
	{
		_adjustcamflag = false;
		_adjustcharaflag = false;
		_followflag = false;
		_mode = WarpCamMode.World;
		setMode (_mode);
	}

	private void Update ()
	{
		if (GameManager.Player != null) {
			if (_adjustcamflag) {
				adjustCam ();
			}
			if (_adjustcharaflag) {
				adjustCharacter ();
			}
		}
	}

	private void LateUpdate ()
	{
		// LateUpdate runs after every Update in the frame, so x follows the player's final
		// position; y is left to adjustCam.
		if (_followflag) {
			float posx = GameManager.Player.position.x + _offset;
			Vector3 tmppos = transform.position;
			tmppos.x = posx;
			transform.position = tmppos;
		}
	}

	private void setMode (WarpCamMode mode)
	{
		_mode = mode;
		if (_mode == WarpCamMode.WarpZone) {
			camera.farClipPlane = 60f;
		} else {
			camera.farClipPlane = 1000f;
		}
	}

	public void spawnWProperties ()
	{
		WarpProp.resetPosition ();
		WarpProp.transform.position = transform.position;
		WarpProp.gameObject.SetActive (true);
	}

	public void despawnWProperties ()
	{
		WarpProp.gameObject.SetActive (false);
		setMode (WarpCamMode.World);
	}

	public void warpZoneMode (bool val)
	{
		if (val == true) {
			camera.enabled = true;
			transform.position = GameManager.GameCamera.transform.position;
			setChildren (true);
			StartCoroutine ("spawn");
		} else {
			StatePlayer.MachineCount = 0;
			StatePlayer.IsInvulnerable = false;
			GameManager.UICamera.UIFrame.WarpDoc.setTexture (0);
			GameManager.UICamera.UIFrame.WarpDoc.show();
			GameManager.UICamera.UIFrame.EnergyBar.show ();
			StartCoroutine ("despawn");
		}
	}

	private void setChildren (bool activeFlag)
	{
		for (int i=0; i<transform.childCount; i++) {
			transform.GetChild (i).gameObject.SetActive (activeFlag);
		}
	}

	private IEnumerator spawn ()
	{
		_followflag = true;
		// For example, OffsetX 1 at size 5 keeps the camera 5 units to the right of the player on
		// x.
		_offset = OffsetX * GameManager.GameCamera.DefaultOrthoValue;
		setMode (WarpCamMode.World);
		_animator.Play ("warp@trans");
		yield return new WaitForSeconds (1f);
		GameManager.GameCamera.MapCam.ForegroundCamera.enabled = false;
		setMode (WarpCamMode.WarpZone);
		GameManager.Player.GetComponent<RunnerController> ().warpIn ();
		// Yielding a started coroutine waits for it to finish, so blocks are spawned and then
		// arranged before release and warpMode run.
		yield return GameManager.WarpManager.StartCoroutine ("spawnwarpblocks");
		yield return GameManager.MapManager.StartCoroutine ("arrangeblocks");
		GameManager.WarpManager.release ();
		GameManager.MapManager.release ();
		GameManager.Player.GetComponent<RunnerController> ().warpMode (true);
	}

	private IEnumerator despawn ()
	{
		GameManager.WarpManager.destroyAllBlocks ();
		// The loop ends only once both y adjustments are done and the player has moved 20 units
		// right of where despawn began.
		float maxtranspos = GameManager.Player.position.x + 20;
		_adjustcamflag = true;
		_adjustcharaflag = true;
		while (_adjustcamflag || _adjustcharaflag || GameManager.Player.position.x < maxtranspos) {
			yield return new WaitForEndOfFrame ();
		}
		GameManager.GameCamera.MapCam.ForegroundCamera.enabled = true;
		_animator.Play ("warp@out");
		yield return new WaitForSeconds (1f);
		StatePlayer.Enable = true;
		GameManager.GameCamera.warpZoneMode (false);
		_followflag = false;
		// Offset and zoom are restored only where they differ, and zoomToDefault may still choose
		// the boosted size.
		if (GameManager.GameCamera.Offset != GameManager.GameCamera.DefaultOffset) {
			GameManager.GameCamera.offsetToDefault (0.2f);
		}
		if (GameManager.GameCamera.camera.orthographicSize != GameManager.GameCamera.DefaultOrthoValue) {
			GameManager.GameCamera.zoomToDefault (0.5f);
		}
		GameManager.Player.GetComponent<RunnerController> ().warpMode (false);
		camera.enabled = false;
		setChildren (false);
	}

	private void adjustCam ()
	{
		// The target is 3 units above the first map block. A lerp factor of 8*deltaTime closes the
		// gap until it is under 0.01, which clears the flag.
		float posy = GameManager.MapManager.MapBlocks [0].transform.position.y + 3f;
		float diff = transform.position.y - posy;
		if (Mathf.Abs (diff) >= 0.01f) {
			Vector3 tmppos = transform.position;
			tmppos.y = Mathf.Lerp (transform.position.y, posy, Time.deltaTime * 8f);
			transform.position = tmppos;
			diff = transform.position.y - posy;
		} else {
			_adjustcamflag = false;	
		}
	}

	private void adjustCharacter ()
	{
		float posy = GameManager.MapManager.MapBlocks [0].transform.position.y + 3f;
		float diff = GameManager.Player.position.y - posy;
		if (Mathf.Abs (diff) >= 0.01f) {
			Vector3 tmppos = GameManager.Player.position;
			// The player uses a slower factor of 5 than the camera's 8 for the same target height.
			tmppos.y = Mathf.Lerp (GameManager.Player.position.y, posy, Time.deltaTime * 5f);
			GameManager.Player.position = tmppos;
			diff = GameManager.Player.position.y - posy;
		} else {
			_adjustcharaflag = false;
		}
	}
}
