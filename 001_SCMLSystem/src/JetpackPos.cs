/*
 * Each frame follows JetPos's position and mirrors its z rotation by negating the angle.
 */
using UnityEngine;

public class JetpackPos : MonoBehaviour {

	public GameObject JetPos;
	
	void Update () {
		Vector3 rot = new Vector3(0,0,-JetPos.transform.eulerAngles.z);
		transform.position = JetPos.transform.position;
		transform.eulerAngles = rot;
	}
}
