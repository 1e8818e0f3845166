using UnityEngine;

/// <summary>
/// One-shot trigger: hides the anvil at start and drops it when the player enters.
/// </summary>
public class AnvilTrigger : MonoBehaviour {
	public AnvilCollider Anvil;

	// Use this for initialization
	void Start () {
		Anvil.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	private void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player"){
			Anvil.dropAnvil();
			// Destroying the trigger makes the drop fire only once.
			Destroy(gameObject);
		}
	}
}
