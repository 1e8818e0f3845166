/*
 * Resizes this object in proportion to a camera's orthographic size, using the object's scale and
 * the camera size at Awake as the reference pair.
 */
using UnityEngine;

public class BackgroundFrame : MonoBehaviour {

	public Camera Cam;

	private Vector3 _defaultsize;
	private float _defaultortho;

	private Vector3 _currentsize;
	private float _currentortho;

	// Use this for initialization
	void Awake () {
		if(Cam == null){
			print("can't find camera. camera will be set to MainCamera");
			Cam = Camera.main;
		}
		_defaultsize = transform.localScale;
		_defaultortho = Cam.orthographicSize;
		initSize(_defaultortho);
	}

	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void initSize(float orthoSize){
		_currentortho = orthoSize;
		// Works out to default * ortho / defaultortho, e.g. default scale 2, reference size 5 and
		// ortho 10 give 2 + 2 * 1 = 4; z is then forced to 1.
		_currentsize = _defaultsize + _defaultsize*((_currentortho - _defaultortho)/_defaultortho);
		_currentsize.z = 1;
		transform.localScale = _currentsize;
	}
}
