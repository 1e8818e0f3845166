using UnityEngine;

public class SharkTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Disabled on entry so the jaw plays only once.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player"){
			collider2D.enabled = false;
			transform.parent.parent.GetComponent<SharkBehaviour>().Jaw();
		}
	}
}
