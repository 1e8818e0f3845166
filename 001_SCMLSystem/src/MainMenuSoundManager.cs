/*
 * Plays, pauses and stops this object's AudioSource as menu music, starting it on Start when
 * PlayerData enables music.
 */
using UnityEngine;

public class MainMenuSoundManager : MonoBehaviour {

	private AudioSource _bgm;

	// Use this for initialization
	void Start () {
		_bgm = GetComponent<AudioSource>();
		playBGM();
	}

	public void playBGM(){
		if(PlayerData.EnableBGM){
			_bgm.Play();
		}
	}

	public void pauseBGM(){
		_bgm.Pause();
	}

	public void stopBGM(){
		_bgm.Stop();
	}
}
