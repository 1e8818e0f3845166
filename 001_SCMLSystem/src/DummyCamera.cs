/*
 * Eases the object's x and y toward Follow each frame while keeping its own z. Mathf.Lerp clamps
 * Speed*deltaTime to 1, so a large factor snaps straight to the target.
 */
using UnityEngine;

public class DummyCamera : MonoBehaviour
{
	public Transform Follow;
	public float Speed;

	private void Start ()
	{
	}
	
	private void Update ()
	{
		if (Follow != null) {
			float posx = Mathf.Lerp (transform.position.x, Follow.position.x, Speed * Time.deltaTime);
			float posy = Mathf.Lerp (transform.position.y, Follow.position.y, Speed*Time.deltaTime);
			Vector3 pos = new Vector3 (posx, posy, transform.position.z);
			transform.position = pos;				
		}	
	}
}
