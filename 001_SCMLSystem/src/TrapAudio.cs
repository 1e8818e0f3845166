/*
 * Detaches the object from its parent, plays its clip and destroys the object once the clip has
 * finished. Nothing happens when no clip is assigned.
 */
using UnityEngine;

public class TrapAudio : MonoBehaviour {

	#region START :
	private void Start() {
		
	}
	#endregion
	
	#region UPDATE :
	private void Update() {
		
	}
	#endregion
	
	#region PUBLIC METHODS :
	public void playAndDestroy() {
		if(this.audio.clip != null) {
			// Detaching means destroying the former parent no longer takes the playing sound with
			// it.
			this.transform.parent = null;
			this.audio.Play();
			this.Invoke("destroyThis", this.audio.clip.length);
		}
	}
	#endregion
	
	#region PRIVATE METHODS :
	private void destroyThis() {
		Destroy(this.gameObject);
	}
	#endregion
}
