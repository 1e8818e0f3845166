/*
 * Drifts and spins a dust object leftward at a random speed. When it passes the camera's left
 * edge, it moves back in front of the camera with new random movement.
 */
using UnityEngine;

public class DustBehaviour : MonoBehaviour {

    public Camera Cam;

    Vector3 _offset;
    Vector3 _rotation;
    Vector3 _translation;

	void Awake () 
    {
        initMovement();
        _offset = new Vector3(18.0f, 0.0f, 0.0f);
        if(Cam == null)
        {
            print("can't find camera. camera will be set to MainCamera");
            Cam = Camera.main;
        }
	}
	
	void Start () 
    {
	
	}
	
	void Update () 
    {
        transform.position += _translation * Time.deltaTime;
        transform.Rotate(_rotation * Time.deltaTime);

        //cheking if this dust out of cam left boundary
        Vector3 campos = Cam.ViewportToWorldPoint(Vector3.zero) - _offset;
        // Viewport (0,0) maps to the camera's left edge; subtracting the offset puts the dust 18
        // units past that edge before it respawns 18 units right of the camera centre.
        if (transform.position.x < campos.x)
        {
            transform.position = new Vector3(Cam.transform.position.x + _offset.x, Cam.transform.position.y, transform.position.z);
            initMovement();
        }
	}

    void initMovement()
    {
        // Drift is 2 to 4 units per second leftward; spin is up to 15 degrees per second either
        // way.
        _translation = new Vector3(Random.Range(-4.0f, -2.0f), 0.0f, 0.0f);
        _rotation = new Vector3(0.0f, 0.0f, Random.Range(-15.0f, 15.0f));
    }
}
