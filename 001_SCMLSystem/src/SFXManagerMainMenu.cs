/*
 * Plays click and cancel effects through one shared AudioSource by swapping its clip, so a new
 * effect cuts off the current one; both respect PlayerData.EnableSFX.
 */
using UnityEngine;

public class SFXManagerMainMenu : MonoBehaviour {

	public AudioClip ClickClip;
	public AudioClip CancelClip;

	private AudioSource _audiosource;

	// Use this for initialization
	void Awake () {
		_audiosource = GetComponent<AudioSource>();
	}

	public void playClickSFX(){
		if(PlayerData.EnableSFX){
			_audiosource.clip = ClickClip;
			_audiosource.Play();
		}
	}

	public void playCancelSFX(){
		if(PlayerData.EnableSFX){
			_audiosource.clip = CancelClip;
			_audiosource.Play();
		}
	}
}
