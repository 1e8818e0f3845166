/*
 * When the player enters, it spawns the foot collider's danger UI, pins it with FixedPosition and
 * shows it. Then it destroys itself, so this happens once; WalkListener hides the UI when the walk
 * ends.
 */
using UnityEngine;

public class FeetDangerTrigger : MonoBehaviour {
	public FeetBehaviour FeetSprite;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if(other.tag == "Player"){
			FeetSprite.FeetCollider.GetComponent<DangerObject>().spawnDangerUI();
			FeetSprite.FeetCollider.GetComponent<DangerObject>().UIDanger.FixedPosition = true;
			FeetSprite.FeetCollider.GetComponent<DangerObject>().UIDanger.show();
			Destroy(gameObject);
		}
	}
}
