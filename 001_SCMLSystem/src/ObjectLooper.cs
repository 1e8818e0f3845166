using UnityEngine;

public class ObjectLooper : MonoBehaviour {

	//script to loop an object since "looping" effect is not included in Unity Engine

	public Camera Cam;
	public Vector3 Offset; //offset width

	Vector3 _vpos;
	Vector3 _trans;

	void Awake () 
    {
        if (Cam == null)
        {
            print("can't find camera. camera will be set to MainCamera");
            Cam = Camera.main;
        }
		_vpos = Vector3.zero;
		// The viewport point (0,0) at this object's depth from the camera marks the left screen
		// edge in world space at that depth.
		_vpos.z = transform.position.z - Cam.transform.position.z;
	}
	
	void Start () {
	
	}
	
	void Update () {
		
	}

	/// <summary>
	/// This runs in LateUpdate so the edge is checked after the camera has moved this frame. The
	/// object jumps right by Offset.x, which should equal the width of the looped set.
	/// </summary>
	void LateUpdate()
	{
		//check of this object out of cam left boundary
		Vector3 campos = Cam.ViewportToWorldPoint(_vpos);
		if(transform.position.x < campos.x)
		{
			Vector3 pos = transform.position;
			pos.x += Offset.x;
			transform.position = pos;
		}
	}
}
