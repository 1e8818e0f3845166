/*
 * Drives the main game camera. Each frame it either copies the warp-zone camera's position or
 * eases toward Follow plus an offset, then applies any active random shake on top. Zoom and offset
 * changes run as coroutines started by name; they step _currentortho and _currentoffset toward
 * targets over a given time and push new sizes to the map cameras and the UI and background
 * frames. Awake registers the instance in GameManager.GameCamera and records the main camera's
 * size, offset and speed as the defaults that the ToDefault methods return to.
 */
using UnityEngine;
using System.Collections;
using LanreRa;

public class GameCamera : MonoBehaviour
{
	public BackgroundFrame BGFrame;
	public GUIFrame UIFrame;
	public MapCamera MapCam;
	public float Speed = 5f;
	public float DecreaseFactor = 1f;
	public float SuperchageOrthoValue = 7f;
	/// <summary>
	/// Offset is measured in units of orthographic size. _currentoffset holds it in world units,
	/// and the offset coroutines write the ratio back here.
	/// </summary>
	public Vector2 Offset = new Vector2 (1f, 0.5f);
	
	public float DefaultOrthoValue { get; private set; }
	public float DefaultSpeed { get; private set; }
	public Vector2 DefaultOffset { get; private set; }
	
	public Transform Follow;
	private bool _isfollowing;
	private bool _iswarpactivated;

	private float _currentortho = 0f;
	private float _maxortho = 0f;
	private float _zoominterval = 0f;
	private float _zoomtime = 0f;

	private Vector2 _currentoffset = Vector2.zero;
	private Vector2 _maxoffset = Vector2.zero;
	private float _offsettime = 0f;
	
	private bool _shakeflag;
	private float _shakeinterval;
	private float _shakeamount = 0.7f;

	private DvcManager _devicemanager = new DvcManager();
	
	private void Awake ()
	{
		_iswarpactivated = false;
		
		initFollow (Follow);

		DefaultOrthoValue = Camera.main.orthographicSize;
		DefaultOffset = Offset;
		DefaultSpeed = Speed;

		_currentortho = DefaultOrthoValue;
		_maxortho = DefaultOrthoValue;
		_zoomtime = 0f;

		// For example, Offset (1, 0.5) at size 5 gives a world offset of (5, 2.5).
		_currentoffset = Offset * _currentortho;
		_maxoffset = _currentoffset;
		_offsettime = 0f;

		GameManager.GameCamera = this;
	}
	
	private void Update ()
	{
		if (_iswarpactivated) {
			transform.position = GameManager.WarpCamera.transform.position;			
		} else if (_isfollowing) {
			float posx = Follow.position.x + _currentoffset.x;
			float posy = Follow.position.y + _currentoffset.y;

			posx = Mathf.Lerp (transform.position.x, posx, Speed * Time.deltaTime);
			posy = Mathf.Lerp (transform.position.y, posy, Speed * Time.deltaTime);
						
			Vector3 pos = new Vector3 (posx, posy, transform.position.z);
			transform.position = pos;
		}
		
		// Shake runs after the follow step, so its jitter lands on top of the eased position.
		if (_shakeflag) {
			updateCameraShake();
		}		
	}
	
	/// <summary>
	/// The length counts down in deltaTime scaled by DecreaseFactor. This also fires a device
	/// vibration when the player has vibration enabled.
	/// </summary>
	public void startShake(float lenght, float amount)
	{
		_shakeflag = true;
		_shakeinterval = lenght;
		_shakeamount = amount;
		vibrate(0.05);
	}
	
	public void pauseShake()
	{
		_shakeflag = false;
	}
	
	public void resumeShake()
	{
		// Only time left over lets it resume, so a finished or stopped shake stays off.
		if (_shakeinterval > 0) {
			_shakeflag = true;
		}
	}
	
	public void stopShake()
	{
		_shakeflag = false;
		_shakeinterval = 0f;
	}
	
	private void updateCameraShake()
	{
		if (_shakeinterval > 0) {
			// The displacement is added to the current local position, not to a rest position.
			// Keeping z unchanged leaves depth untouched.
			Vector3 pos = transform.localPosition + Random.insideUnitSphere * _shakeamount;
			pos.z = transform.localPosition.z;
			transform.localPosition = pos;
			_shakeinterval -= Time.deltaTime * DecreaseFactor;
		} else {
			_shakeinterval = 0f;
			_shakeflag = false;
		}
	}
	
	private void initCamSize()
	{
		// The perspective map cameras track the orthographic size times 3.8; for example, size 5
		// gives a 19 degree field of view.
		MapCam.BackgroundCamera.fieldOfView = camera.orthographicSize*3.8f;
		MapCam.ForegroundCamera.fieldOfView = camera.orthographicSize*3.8f;
	}
	
	public void setFollow(bool isFollow)
	{
		_isfollowing = isFollow;
	}

	/// <summary>
	/// Time.timeScale scales Time.deltaTime, so the lerps and coroutines here slow down as well.
	/// </summary>
	public void startSlowMotion (float timeScale)
	{
		GameManager.Player.GetComponent<RunnerController>().SFXManager.pauseStepSFX();
		Time.timeScale = timeScale;
	}
	
	public void stopSlowMotion ()
	{
		GameManager.Player.GetComponent<RunnerController>().SFXManager.resumeStepSFX();
		Time.timeScale = 1f;
	}
	
	public void zoomToDefault (float interval)
	{
		// The zoom target is SuperchageOrthoValue while the player is energy boosted or on a
		// jetpack, and otherwise the recorded default.
		if (StatePlayer.IsEnergyBoosted || StatePlayer.JetpackFlag) {
			_maxortho = SuperchageOrthoValue;
		} else {
			_maxortho = DefaultOrthoValue;
		}
		_zoomtime = interval;
		// _zoominterval stores the whole distance, so the coroutine moves at distance/interval per
		// second. An opposite-direction coroutine ends by itself once its loop condition fails.
		if (_currentortho < _maxortho) {
			_zoominterval = _maxortho - _currentortho;
			StopCoroutine ("zoomout");
			StartCoroutine ("zoomout");
		} else if (_currentortho > _maxortho) {
			_zoominterval = _currentortho - _maxortho;
			StopCoroutine ("zoomin");
			StartCoroutine ("zoomin");
		} else {
			_zoominterval = 0;
		}
	}
	
	public void zoom (float zoomValue, float interval)
	{
		_maxortho = zoomValue;
		_zoomtime = interval;
		if (_currentortho < _maxortho) {
			_zoominterval = _maxortho - _currentortho;
			StopCoroutine ("zoomout");
			StartCoroutine ("zoomout");
		} else if (_currentortho > _maxortho) {
			_zoominterval = _currentortho - _maxortho;
			StopCoroutine ("zoomin");
			StartCoroutine ("zoomin");
		} else {
			_zoominterval = 0;
		}
	}
	
	private IEnumerator zoomout ()
	{
		while (_currentortho < _maxortho) {
			// The clamp stops overshoot. From 5 to 7 over 0.5 s, a 0.02 s frame adds 0.08. An
			// interval of 0 yields infinity, which the clamp turns into an instant snap.
			_currentortho = Mathf.Clamp (_currentortho + ((_zoominterval * Time.deltaTime) / _zoomtime), _currentortho, _maxortho);
			camera.orthographicSize = _currentortho;
			initCamSize ();
			UIFrame.initSize (camera.orthographicSize, camera.aspect);
			BGFrame.initSize (camera.orthographicSize);
			yield return new WaitForEndOfFrame ();
		}
	}
	
	private IEnumerator zoomin ()
	{
		while (_currentortho > _maxortho) {
			_currentortho = Mathf.Clamp (_currentortho - ((_zoominterval * Time.deltaTime) / _zoomtime), _maxortho, _currentortho);
			camera.orthographicSize = _currentortho;
			initCamSize ();
			UIFrame.initSize (camera.orthographicSize, camera.aspect);
			BGFrame.initSize (camera.orthographicSize);
			yield return new WaitForEndOfFrame ();
		}
	}

	public void offsetToDefault (float interval)
	{
		// This target is scaled by the default size, whereas setOffset scales by the current size.
		_maxoffset = DefaultOffset * DefaultOrthoValue;
		_offsettime = interval;
		StopCoroutine ("offsettingx");
		StopCoroutine ("offsettingy");
		StartCoroutine ("offsettingx");
		StartCoroutine ("offsettingy");
	}

	public void setOffset (Vector2 offsetValue, float interval) 
	{
		_maxoffset = offsetValue * _currentortho;
		_offsettime = interval;
		StopCoroutine ("offsettingx");
		StopCoroutine ("offsettingy");
		StartCoroutine ("offsettingx");
		StartCoroutine ("offsettingy");
	}

	private IEnumerator offsettingx ()
	{
		float xinterval = 0f;
		if (_currentoffset.x > _maxoffset.x) {
			xinterval = _currentoffset.x - _maxoffset.x;
			while (_currentoffset.x > _maxoffset.x) {
				_currentoffset.x = Mathf.Clamp (_currentoffset.x - ((xinterval * Time.deltaTime) / _offsettime), _maxoffset.x, _currentoffset.x);
				// Dividing by the current size keeps Offset in size units as the offset slides.
				Offset.x = _currentoffset.x/_currentortho;
				yield return new WaitForEndOfFrame ();
			}
		} else if (_currentoffset.x < _maxoffset.x) {
			xinterval = _maxoffset.x - _currentoffset.x;
			while (_currentoffset.x < _maxoffset.x) {
				_currentoffset.x = Mathf.Clamp (_currentoffset.x + ((xinterval * Time.deltaTime) / _offsettime), _currentoffset.x, _maxoffset.x);
				Offset.x = _currentoffset.x/_currentortho;
				yield return new WaitForEndOfFrame ();
			}
		} 
		yield return new WaitForEndOfFrame ();
	}
	
	private IEnumerator offsettingy ()
	{
		float yinterval = 0f;
		if (_currentoffset.y > _maxoffset.y) {
			yinterval = _currentoffset.y - _maxoffset.y;
			while (_currentoffset.y > _maxoffset.y) {
				_currentoffset.y = Mathf.Clamp (_currentoffset.y - ((yinterval * Time.deltaTime) / _offsettime), _maxoffset.y, _currentoffset.y);
				Offset.y = _currentoffset.y/_currentortho;
				yield return new WaitForEndOfFrame ();
			}
		} else if (_currentoffset.y < _maxoffset.y) {
			yinterval = _maxoffset.y - _currentoffset.y;
			while (_currentoffset.y < _maxoffset.y) {
				_currentoffset.y = Mathf.Clamp (_currentoffset.y + ((yinterval * Time.deltaTime) / _offsettime), _currentoffset.y, _maxoffset.y);
				Offset.y = _currentoffset.y/_currentortho;
				yield return new WaitForEndOfFrame ();
			}
		} 
		yield return new WaitForEndOfFrame ();
	}

	public void initFollow (Transform Trans)
	{
		Follow = Trans;
		// A null transform turns following off, so Update then moves the camera only by shake or
		// warp copy.
		if (Follow != null) {
			_isfollowing = true;
		} else {
			_isfollowing = false;
		}
	}

	public void warpZoneMode (bool val)
	{
		_iswarpactivated = val;
		if (val == true) {
			// Only bit 0 and layer 13 are rendered in warp mode; leaving it adds layer 10 back.
			camera.cullingMask = 1 | (1 << 13);
		} else {
			camera.cullingMask = 1 | (1 << 10) | (1 << 13);
		}
	}

	public void vibrate (double interval)
	{
		if (PlayerData.EnableVibration) {
			Handheld.Vibrate ();
		}
	}
}
