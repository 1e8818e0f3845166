using UnityEngine;

/// <summary>
/// Keeps the missile inactive unless PreEnable, then launches it once on player entry.
/// </summary>
public class MissileTrigger : MonoBehaviour {
	public MissileBehaviour Missile;
	public bool PreEnable;
	// Use this for initialization
	void Awake () {
		Missile.gameObject.SetActive(PreEnable);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D (Collider2D other) {
		if(other.tag == "Player"){
			// Activate before launch so its Awake setup has run.
			Missile.gameObject.SetActive(true);
			Missile.launch();
			Destroy(gameObject);
		}
	}
}
