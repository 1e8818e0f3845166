/*
 * A background prop that spawns just past the left or right edge of the background camera's view,
 * at a random depth and height, then drifts and spins. It destroys itself after DestroyTime unless
 * it is visible, and checks again each time it leaves view.
 */
using UnityEngine;

public class PropBehaviour2 : MonoBehaviour {

	public float MinSpeed;
	public float MaxSpeed = 5f;
	public float MinZ = 10f;
	public float MaxZ = 50f;
	public float MinY = 0.1f;
	public float MaxY = 0.8f;
	public float MinStartRotation;
	public float MaxStartRotation;
	public float MinRotation;
	public float MaxRotation;
	public float DestroyTime = 10f;
	public int LeftSpawnProb;
	
	protected bool _isrendered;
	private float _speed;
	private float _rotation;
	
	private Vector3 _pos = Vector3.zero;
	
	private void Awake () {
		gameObject.SetActive(false);
		
		_speed = Random.Range(MinSpeed, MaxSpeed);
		_rotation = Random.Range(MinRotation, MaxRotation);
		initStartPosition();
		
		gameObject.SetActive(true);

		Invoke("destroyThis", DestroyTime);
	}
	
	private void initStartPosition () {
		Camera cam = GameManager.GameCamera.MapCam.BackgroundCamera;
		Vector3 pos = Vector3.zero;
		float rotation = Random.Range(MinStartRotation, MaxStartRotation);
		// With a LeftSpawnProb of 3, dice values 0 to 2 spawn on the left, which is a 30 percent
		// chance.
		int spawndice = Random.Range(0, 10);
		
		_pos = Vector3.zero;
		_pos.z = Random.Range(MinZ, MaxZ);
		// Converts a point at the chosen depth to viewport space, so its z is kept when x and y
		// are set to a screen edge.
		_pos = cam.WorldToViewportPoint(_pos);
		
		if(spawndice < LeftSpawnProb) {
			// Spawn to the left
			_pos.x = 0f;
			_pos.y = Random.Range(MinY, MaxY);
			pos = cam.ViewportToWorldPoint(_pos);
			_pos = pos;
			// Pushed two scaled widths past the edge so it starts out of view.
			_pos.x -= 2f * transform.lossyScale.x;
			_speed += StatePlayer.WarpSpeed;
			// Turned 180 degrees about y, so the local leftward Translate carries it rightward
			// into view.
			transform.eulerAngles = new Vector3(0f, 180f, rotation);
			
		} else {
			// Spawn to the right
			_pos.x = 1f;
			_pos.y = Random.Range(MinY, MaxY);
			pos = cam.ViewportToWorldPoint(_pos);
			_pos = pos;
			_pos.x += 2f * transform.lossyScale.x;
			transform.eulerAngles = new Vector3(0f, 0f, rotation);
		}
		
		transform.position = _pos;
	}
	
	private void Update () {
		transform.Translate(Vector3.left * _speed * Time.deltaTime);
		transform.Rotate(new Vector3(0f, 0f, _rotation) * Time.deltaTime);
	}
	
	protected void destroyThis () {
		if(!_isrendered) {
			Destroy(gameObject);
		}
	}
	
	private void OnBecameInvisible () {
		if(_isrendered) {
			_isrendered = false;
			Invoke("destroyThis", DestroyTime);
		}
	}
	
	private void OnBecameVisible () {
		if(!_isrendered) {
			_isrendered = true;
		}
	}
}
