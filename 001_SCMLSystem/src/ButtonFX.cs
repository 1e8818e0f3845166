/*
 * Plays the "button@tap" animation at 1/timeScale speed, so it runs at normal pace in slow motion,
 * then destroys its object.
 */
using UnityEngine;

public class ButtonFX : MonoBehaviour {

	void Awake() {
		// Invoke counts scaled time, so 0.5 * timeScale is about half a real second.
		this.Invoke("destroyIt" , 0.5f * Time.timeScale);
		this.playFX();
	}
	
	void playFX() {
		this.GetComponent<Animator>().speed = 1f/Time.timeScale;
		this.GetComponent<Animator>().Play("button@tap");
	}
	
	void destroyIt() {
		Destroy(this.gameObject);
	}
}
