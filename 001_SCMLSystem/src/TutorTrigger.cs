/*
 * On the first player touch, sends its TutorialCommand to the tutorial menu, pauses the player's
 * step sound and destroys itself. _triggerflag blocks repeats until destruction takes effect.
 */
using UnityEngine;

public class TutorTrigger : MonoBehaviour {

	public TutorialCommand Command;
	
	private bool _triggerflag;
	
	private void Awake () {
		_triggerflag = false;
	}
	
	private void OnTriggerEnter2D (Collider2D other) {
		if(!_triggerflag && other.tag == "Player") {
			_triggerflag = true;
			GameManager.MapManager.GetComponent<TutorialManager>().TutorialMenu.doCommand(Command);
			GameManager.Player.GetComponent<RunnerController>().SFXManager.pauseStepSFX();
			Destroy(gameObject);
		}
	}
}
